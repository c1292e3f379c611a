/*
 * Wraps a GameObject created for each instance, named after the runtime type and placed under
 * UIRoot.instance on its layer, behind virtual transform properties. The setters for position,
 * localPosition, eulerAngles and localScale raise onTransformChanged; the zIndex and parent
 * setters do not. Setting parentUIObject reparents the transform and subscribes this object's
 * transformChanged to the new parent's event. An override of transformChanged therefore runs
 * whenever one of the parent's event-raising setters is used.
 */
using UnityEngine;

namespace Obnotia.Graphics
{
	public class DisplayObject
	{
		public delegate void UIObjectTransormChagedDelegate();
		public event UIObjectTransormChagedDelegate onTransformChanged;

		public bool isOnAnimation;

		protected Transform m_clientTransform;
		private GameObject m_client;

		private DisplayObject m_parentUIObject;

		public DisplayObject()
		{
			m_client = new GameObject(GetType().Name);
			m_client.transform.parent = UIRoot.instance.transform;
			m_client.layer = UIRoot.instance.layer;

			m_clientTransform = m_client.transform;

            isOnAnimation = false;
		}

		public GameObject client
		{
			get { return m_client; }
		}

		public virtual Color color
		{
			get;
			set;
		}

		public virtual float zIndex
		{
			get
			{
				return m_clientTransform.position.z;
			}

			set
			{
				Vector3 vect = m_clientTransform.position;
				vect.z = value;
				m_clientTransform.position = vect;
			}
		}

		public virtual Vector3 position
		{
			get
			{
				return m_clientTransform.position;
			}

			set
			{
				m_clientTransform.position = value;

				if (onTransformChanged != null)
				{
					onTransformChanged();
				}
			}
		}

		public virtual Vector3 localPosition
		{
			get
			{
				return m_clientTransform.localPosition;
			}

			set
			{
				m_clientTransform.localPosition = value;

				if (onTransformChanged != null)
				{
					onTransformChanged();
				}
			}
		}

		public virtual Vector3 eulerAngles
		{
			get
			{
				return m_clientTransform.eulerAngles;
			}

			set
			{
				m_clientTransform.eulerAngles = value;

				if (onTransformChanged != null)
				{
					onTransformChanged();
				}
			}
		}

		public virtual Vector3 localScale
		{
			get
			{
				return m_clientTransform.localScale;
			}

			set
			{
				m_clientTransform.localScale = value;

				if (onTransformChanged != null)
				{
					onTransformChanged();
				}
			}
		}

		public virtual Transform parent
		{
			get
			{
				return m_clientTransform.parent;
			}

			set
			{
				m_clientTransform.parent = value;
			}
		}

		public DisplayObject parentUIObject
		{
			get
			{
				return m_parentUIObject;
			}

			set
			{
				// Returning early for the same parent keeps transformChanged from being subscribed
				// twice to one event.
				if (value == m_parentUIObject)
				{
					return;
				}

				if (m_parentUIObject != null)
				{
					m_parentUIObject.onTransformChanged -= transformChanged;
				}

				m_parentUIObject = value;

				if (m_parentUIObject != null)
				{
					m_clientTransform.parent = m_parentUIObject.m_clientTransform;
				}
				else if (GetType() == typeof(Sprite))
				{
					m_clientTransform.parent = ((Sprite)this).manager.transform;
				}
				else
				{
					m_clientTransform.parent = null;
				}

				if (m_parentUIObject != null)
				{
					m_parentUIObject.onTransformChanged += transformChanged;
				}
			}
		}

		public virtual void transformChanged()
		{

		}
	}
}
