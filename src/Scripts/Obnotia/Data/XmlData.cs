/*
 * Parses text that follows a fixed version header into sections. Each top-level opening tag
 * becomes a key in m_data, and its value is a Hashtable that maps the section's child tag names to
 * the raw text after each child's opening tag. The constructor does all the parsing once. It moves
 * the cursor m_index forward through Read, which leaves the current tag, value and opening flag in
 * shared fields, and Read(string) stops at the section's closing tag. The getters then look up a
 * section and an item and convert the text.
 */
using UnityEngine;
using System.Collections;

namespace Obnotia.Data
{

	public class XmlData
	{
	    private const string HEADER = "<xmlData version=\"1.0\">";
	    private string m_xmlString;
	    private int m_index;
	    private string m_tag;
	    private string m_value;
	    private bool m_isOpeningTag;
	    private string m_content;

	    /// <summary>
	    /// Maps each section name to a Hashtable of item name to untrimmed value text.
	    /// </summary>
	    private Hashtable m_data;

	    public XmlData(string xmlString)
	    {
	        m_xmlString = xmlString;
	        m_isOpeningTag = false;
	        m_content = string.Empty;


	        m_data = new Hashtable();

	        // Without the header m_data stays empty. getData then returns null, and the typed
	        // getters throw when they index that null table.
	        m_index = m_xmlString.IndexOf(HEADER);

	        if (m_index == -1)
	        {
	            return;
	        }

	        m_index += HEADER.Length;

	        while (Read())
	        {
	            if (m_isOpeningTag)
	            {
	                Hashtable h = new Hashtable();

	                m_content += m_tag + "\n";


	                // Hashtable.Add throws on a repeated key, so a duplicate section name, or a
	                // duplicate item name within one section, fails the constructor.
	                m_data.Add(m_tag, h);
	                string s = m_tag;

	                while (Read(s))
	                {
	                    if (m_isOpeningTag)
	                    {
	                        m_content += "   " + m_tag + " = " + m_value + "\n";

	                        h.Add(m_tag, m_value);
	                    }
	                }
	            }
	        }
	        // The source is dropped after parsing, so Read cannot run again on this instance.
	        m_xmlString = null;
	    }

	    public int getDataInt(string key, string item)
	    {
	        Hashtable ht = (Hashtable)m_data[key];

	        string s = (string)ht[item];

	        s = s.Trim();

	        return System.Convert.ToInt32(s, System.Globalization.CultureInfo.InvariantCulture);
	    }

	    public float getDataFloat(string key, string item)
	    {
	        Hashtable ht = (Hashtable)m_data[key];

	        string s = (string)ht[item];

	        s = s.Trim();

	        // Invariant culture makes text such as "1.5" parse as one and a half whatever the
	        // device locale.
	        return (float)System.Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture);
	    }

	    public string getDataString(string key, string item, bool trim = true)
	    {
	        Hashtable ht = (Hashtable)m_data[key];

	        string s = (string)ht[item];

	        if (trim)
	        {
	            s = s.Trim();
	        }

	        return s;
	    }

	    public Hashtable getData(string key)
	    {
	        return (Hashtable)m_data[key];
	    }

	    /// <summary>
	    /// Suppose the cursor is before the '&lt;' of "&lt;speed&gt; 5 &lt;/speed&gt;". The first
	    /// call sets m_tag to "speed", sets m_value to " 5 " (the text up to the next '&lt;') and
	    /// leaves the cursor on '&gt;'. The next call reads "/speed", strips the slash and marks
	    /// the tag as closing. The method returns false when no further '&lt;' or '&gt;' is found,
	    /// or when an opening tag has no following '&lt;', and that ends both loops.
	    /// </summary>
	    private bool Read()
	    {
	        m_index = m_xmlString.IndexOf("<", m_index);

	        if (m_index == -1)
	        {
	            return false;
	        }


	        m_index++;

	        int end = m_xmlString.IndexOf(">", m_index);

	        if (end == -1)
	        {
	            return false;
	        }

	        m_tag = m_xmlString.Substring(m_index, end - m_index);

	        m_index = end;

	        if (m_tag.StartsWith("/"))
	        {
	            m_isOpeningTag = false;
	            m_tag = m_tag.Remove(0, 1);
	        }
	        else
	        {
	            m_isOpeningTag = true;
	        }

	        if (m_isOpeningTag)
	        {
	            int end2 = m_xmlString.IndexOf("<", m_index);

	            if (end2 == -1)
	            {
	                return false;
	            }

	            m_value = m_xmlString.Substring(m_index + 1, end2 - m_index - 1);
	        }

	        return true;
	    }

	    private bool Read(string endingTag)
	    {
	        bool b = Read();

	        if (m_tag == endingTag && m_isOpeningTag == false)
	        {
	            b = false;
	        }

	        return b;
	    }

	    public override string ToString()
	    {
	        return m_content;
	    }
	}

}
