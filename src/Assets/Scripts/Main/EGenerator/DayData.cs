/*
 * Holds each day's four sections as raw strings and turns them into lists of task ids on request.
 * DayManagerData loads NUM_DAYS such days from settings into a static instance.
 */
using UnityEngine;
using System.Collections;

using Obnotia.Data;
using Obnotia.Utils;

namespace EGenerator {
	public class DayData
	{
		private string m_section_1;
		private string m_section_2;
		private string m_section_3;
		private string m_section_4;
		
		public DayData()
		{
			
		}
		
		public void SetSection1(string data)
		{
			m_section_1 = data;
		}
		
		public void SetSection2(string data)
		{
			m_section_2 = data;
		}
		
		public void SetSection3(string data)
		{
			m_section_3 = data;
		}
		
		public void SetSection4(string data)
		{
			m_section_4 = data;
		}
		
		/// <summary>
		/// Parses afresh on each call, so the random picks can differ between calls.
		/// </summary>
		public ArrayList GetSection1()
		{
			return ParseString(m_section_1);
		}
		
		public ArrayList GetSection2()
		{
			return ParseString(m_section_2);
		}
		
		public ArrayList GetSection3()
		{
			return ParseString(m_section_3);
		}
		
		public ArrayList GetSection4()
		{
			return ParseString(m_section_4);
		}
		
		/// <summary>
		/// Semicolons separate slots and commas separate alternatives; each slot adds one entry
		/// chosen by Common.GetRandomString. For example, "a,b; c" yields two entries: the first
		/// from a or b, the second from c alone. Only whole slots are trimmed, so spaces after
		/// commas remain. data must not be null.
		/// </summary>
		private ArrayList ParseString(string data )
		{
			ArrayList retVal = new ArrayList();
			
			string[] split = data.Split(";"[0]);
			
			
			
			for(int i = 0; i < split.Length; i++)
			{
				string[] split2 = split[i].Trim().Split(","[0]);
				retVal.Add(Common.GetRandomString(split2));
			}
			
			return retVal;
		}
	}
	
	public class DayManagerData
	{
		public static DayManagerData instance;
		public static int NUM_DAYS = 10;
		public ArrayList days;
		
		public DayManagerData(XmlData settings)
		{
			days = new ArrayList();
			
			for(int i = 1; i <= NUM_DAYS; i++)
			{
				DayData dayData = new DayData();
				dayData.SetSection1(settings.getDataString("day_" + i, "sec_1", true));
				dayData.SetSection2(settings.getDataString("day_" + i, "sec_2", true));
				dayData.SetSection3(settings.getDataString("day_" + i, "sec_3", true));
				dayData.SetSection4(settings.getDataString("day_" + i, "sec_4", true));
				days.Add(dayData);

			}
			
			instance = this;
		}
		
		/// <summary>
		/// Day numbers are 1-based: GetDay(1) returns days[0], and values outside 1 to NUM_DAYS
		/// throw.
		/// </summary>
		public DayData GetDay(int day)
		{
			return (DayData)days[(day-1)];
		}
		
		
		public static void initialize( XmlData settings)
		{
			// The constructor also sets instance, so this check only stops the data from being
			// built twice.
			if(instance==null)
			{
				instance = new DayManagerData(settings);
			}
		}
		
	}
}
