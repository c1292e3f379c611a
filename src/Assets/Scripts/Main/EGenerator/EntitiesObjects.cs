/*
 * Builds a static table of per-object gameplay parameters from the "gameobjects" settings, keyed
 * by each object's numeric id, for lookup through GetParams. Constructors such as Cobra's read
 * Life, Damage, Points, BonusTime and Cooldown from these entries.
 */
using UnityEngine;
using System.Collections;

namespace EGenerator {
	public class EntitiesObjects
	{
		
		public static Hashtable Objects;
		
		public EntitiesObjects()
		{

		}
		
		
		public static void Initialize(Obnotia.Data.XmlData data)
		{		
			// Runs once; later calls keep the first table.
			if(Objects==null)
			{
				Objects = new Hashtable();
				
				Hashtable objects = data.getData("gameobjects");
				
				foreach(DictionaryEntry entry in objects)
				{
					ParamsObject param = new ParamsObject();
					// Each value holds 14 semicolon-separated fields in a fixed order, and fewer
					// fields throw IndexOutOfRangeException. Floats are parsed with the invariant
					// culture, so the decimal separator is a dot, as in "1.5".
					string[] values = entry.Value.ToString().Split(";"[0]);
					
					param.Id = int.Parse(values[0]);
					param.Points = int.Parse(values[1]);
					param.Life = int.Parse(values[2]);
					param.Damage = int.Parse(values[3]);
					param.BonusTime = int.Parse(values[4]);
					param.Cooldown = int.Parse(values[5]);
					param.MoveType = int.Parse(values[6]);
					param.WavePattern = int.Parse(values[7]);
					param.Wait = int.Parse(values[8]);
					param.SpeedRun = float.Parse(values[9], System.Globalization.CultureInfo.InvariantCulture);
					param.Amplitude = int.Parse(values[10]);
					param.SpeedXwave = float.Parse(values[11], System.Globalization.CultureInfo.InvariantCulture);
					param.AngularSpeed = float.Parse(values[12], System.Globalization.CultureInfo.InvariantCulture);
					param.LimitXdash = int.Parse(values[13]);
					
					// The key comes from field 0, not from the settings key, and a repeated id
					// makes Hashtable.Add throw.
					Objects.Add(param.Id, param);
				}
			}
		}
		

		
		public static ParamsObject GetParams(int id)
		{
			// Returns null for an unknown id.
			return (ParamsObject)Objects[id];
		}
	}
	
	public class ParamsObject
	{
		public int Id;
		
		public int Points;
		
		public int Life;
		
		public int Damage;
		
		public int BonusTime;
		
		public int Cooldown;
		
		public int MoveType;
		
		public int WavePattern;
		
		public int Wait;
		
		public float SpeedRun;
		
		public int Amplitude;
		
		public float SpeedXwave;
		
		public float AngularSpeed;
		
		public int LimitXdash;
		
		
		public ParamsObject()
		{
			
		}
		
		public void Trace()
		{

		}
	}
}
