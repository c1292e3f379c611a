/*
 * Holds one task's id and its list of spawn entries, each parsed from a line of text.
 */
using System;
using System.Collections;
using UnityEngine;
using Obnotia.Renlavio;



namespace EGenerator{
	public class TaskData{
		public ArrayList objects;
		public string id;
		
		public TaskData(string id){
			this.id = id;
			objects = new ArrayList();
		}
		
		/// <summary>
		/// Parses "time;id;x;y" into an ObjectData, scaling x by UIRelative.aspectCorrection and
		/// truncating; e.g. "500;3;200;400" with a correction of 1.5 gives x 300.
		/// </summary>
		public void addObject(string data) {
			ObjectData objectData = new ObjectData();
			string[] values = data.Split(";"[0]);
			objectData.time = System.Convert.ToInt32(values[0].Trim());
			objectData.id = System.Convert.ToInt32(values[1].Trim());
			objectData.x = (int)(UIRelative.aspectCorrection*System.Convert.ToInt32(values[2].Trim()));
			objectData.y = System.Convert.ToInt32(values[3].Trim());
			objects.Add(objectData);
		}
	}
}
