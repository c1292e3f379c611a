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
		
		public void addObject(string data) {
			ObjectData object2 = new ObjectData();
			string[] values = data.Split(";"[0]);
			object2.time = System.Convert.ToInt32(values[0].Trim());
			object2.id = System.Convert.ToInt32(values[1].Trim());
			object2.x = (int)(UIRelative.aspectCorrection*System.Convert.ToInt32(values[2].Trim()));
			object2.y = System.Convert.ToInt32(values[3].Trim());
			objects.Add(object2);
		}
	}
}
