/*
 * Builds a TaskData for each key t_1 to t_N, where N is read from numTask under t_0, and adds each
 * entry's value as one spawn line. initialize builds the shared instance once, and later calls
 * keep the first one. Entries are added in Hashtable enumeration order, not key order.
 */
using System;
using System.Collections;

using UnityEngine;

using Obnotia;
using Obnotia.Utils;
using Obnotia.Data;





namespace EGenerator{
	public class TaskManagerData{
		public static int NUM_TASK;
		private Hashtable m_tasks;
		public static TaskManagerData instance;
		
		public TaskManagerData(XmlData settings){
			NUM_TASK=settings.getDataInt("t_0", "numTask");
			m_tasks = new Hashtable();
			for(Int32 t1=1;t1<=NUM_TASK;t1++){
				string taskName="t_"+t1;
				TaskData task = new TaskData(taskName);
				Hashtable taskObjects=settings.getData(taskName);
				foreach (DictionaryEntry entry in taskObjects){
					task.addObject(entry.Value.ToString());
				}
				
				m_tasks[taskName] = task;
			}
			instance=this;
		}
		
		public static void initialize(XmlData settings){
			if(instance==null) instance=new TaskManagerData(settings);
		}

		/// <summary>
		/// Unknown ids give null.
		/// </summary>
		public TaskData GetTask(string id){
			return (TaskData)(m_tasks[id]);
		}
	}
}
