/*
 * Runs one day's spawn schedule: four sections, each a list of task ids, and each task a set of
 * objects with spawn times. Start opens section 1. Update then adds dt to the task clock and
 * raises OnCreateObject once for each object whose time has come, exposing that object through
 * GetLastObjectData during the event. When every object of a task has spawned, the next task
 * starts with the clock reset. After the last task of a section the next section starts, and after
 * section 4 OnEndDay fires.
 */
using UnityEngine;
using System;
using System.Collections;

using Obnotia.Data;
using Obnotia.Utils;

namespace EGenerator {

	public class Day
	{
		public event EventHandler OnEndDay;
		public event EventHandler OnChangeSection;
		public event EventHandler OnChangeTask;
		public event EventHandler OnCreateObject;
	
		private int m_currentTime;
		private int m_currentSectionIndex;
		private int m_currentTaskIndex;
		
		private DayData m_dayData;
		
		private ArrayList m_currentTaskList;
		
		private ArrayList m_objectList;
		
		/// <summary>
		/// Set to each object in turn as Update walks the list. Listeners must read it inside
		/// OnCreateObject, because afterwards it holds the list's last entry.
		/// </summary>
		private ObjectData m_lastObjectData;
		
		private string m_lastTaskId;
		
		public Day(DayData daydata)
		{
			m_dayData = daydata;
			m_objectList = new ArrayList();
		}
		
		public int GetSection()
		{
			return m_currentSectionIndex;
		}
		
		public string GetLastTaskId()
		{
			return m_lastTaskId;
		}
		
		public ObjectData GetLastObjectData()
		{
			return m_lastObjectData;
		}
		
		/// <summary>
		/// Must run before Update, since NextTask needs a current task list.
		/// </summary>
		public void Start()
		{
			m_currentTime = 0;
			m_currentSectionIndex = 0;
			NextSection();
		}
		
		private void NextTask()
		{
			m_currentTaskIndex++;
			m_currentTime=0;
			
			if(m_currentTaskIndex >= m_currentTaskList.Count)
			{
				NextSection();
			}
			else
			{
				m_objectList.Clear();
				m_lastTaskId = m_currentTaskList[m_currentTaskIndex].ToString().Trim();
				
				TaskData taskData = TaskManagerData.instance.GetTask(m_lastTaskId);
				if(taskData!=null)
				{
					for(int i = 0; i < taskData.objects.Count; i++)
					{
						ObjectData objectData = (ObjectData)taskData.objects[i];
						// Copies are made so the use flags that Update sets never touch the shared
						// TaskData.
						ObjectData newObjectData = new ObjectData();
						
						newObjectData.id = objectData.id;
						newObjectData.time = objectData.time;
						newObjectData.x = objectData.x;
						newObjectData.y = objectData.y;
						newObjectData.use = false;
						
						m_objectList.Add(newObjectData);
						
						// Counts the anthill objects scheduled in section 4 into a running stat.
						if(m_currentSectionIndex==4 && newObjectData.id == Factory.ID_ANTHILL)
						{
							Stats.miceDaySection4Total++;
						}
					}
				}
				
				if(OnChangeTask!=null) OnChangeTask(this, null);
			}
		}
		
		private void NextSection()
		{
			m_currentSectionIndex++;
			
			switch(m_currentSectionIndex)
			{
				case 1:
					m_currentTaskList = m_dayData.GetSection1();
					break;
				case 2:
					m_currentTaskList = m_dayData.GetSection2();
					break;
				case 3:
					m_currentTaskList = m_dayData.GetSection3();
					break;
				case 4:
					m_currentTaskList = m_dayData.GetSection4();
					break;
				default:
					if(OnEndDay!=null) OnEndDay(this, null);
					return;
			}
			
			// Set to -1 so that NextTask's increment lands on task 0. As a result, OnChangeTask
			// fires before OnChangeSection.
			m_currentTaskIndex = -1;
			NextTask();
			
			if(OnChangeSection!=null) OnChangeSection(this, null);
			
		}
		
		public void Update(int dt)
		{
			if(LevelManager.isTransitioning){
				return;
			}
			
			m_currentTime+=dt;
			
			// endTask is judged before this frame's spawns, so a task ends on the frame after its
			// last object spawns. A task with no objects ends on its first Update.
			bool endTask = true;
			for(int i = 0; i < m_objectList.Count; i++)
			{
				m_lastObjectData = (ObjectData)m_objectList[i];
				if(!m_lastObjectData.use)
				{
					endTask = false;
				}
				
				if(m_currentTime>=m_lastObjectData.time && !m_lastObjectData.use)
				{
					if(OnCreateObject!=null) OnCreateObject(this, null);
					m_lastObjectData.use = true;
				}
			}
			
			if(endTask)
			{
				NextTask();
			}
		}
		
		public void Free()
		{
			m_currentTaskList.Clear();
			m_currentTaskList = null;
			
			m_objectList.Clear();
			m_objectList = null;
			
			m_dayData = null;
			
			OnChangeSection = null;
			OnChangeTask = null;
			OnCreateObject = null;
			OnEndDay = null;
		}
	}
}
