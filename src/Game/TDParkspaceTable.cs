/*
 * Keeps the parkspace rows in static memory, keyed by each row's iD and also held in file order.
 * Parse is handed to TDTableMetaData together with "parkspace", and Reload calls it again. Each
 * Parse clears both stores, then reads one TDParkspace per row from a DataStreamReader and adds
 * it. GetData, count and dataList only see what the last Parse produced.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDParkspaceTable
	{//-start
		public static TDTableMetaData metaData { 
			get {
				return m_MetaData;
			}
		}
		private static void CompleteRowAdd (TDParkspace tdData) 
		{
		}
		
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			
			var dataR = new DataStreamReader(fileData);
			var rowCount = dataR.GetRowCount();
			// Maps the file's column headers to the row type's field numbers. ReadRow uses the
			// resulting array to choose which field each column fills.
			var headIndex = dataR.GetFieldIndex(TDParkspace.GetFieldHeadIndex());
			
			for (int i = 0; i < rowCount; i++) {
				var memberInstance = new TDParkspace();
				memberInstance.ReadRow(dataR, headIndex);
				OnAddRow(memberInstance);
				memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}
			Log.i(string.Format("Parse Success {0}","TDParkspace"));
		}	
		
		private static void OnAddRow (TDParkspace memberInstance) 
		{
			int key = memberInstance.iD;
			// When an id repeats, the error is logged and the later row is dropped, so the first
			// row with that id is the one kept.
			if (m_DataCache.ContainsKey (key)) {
				Log.e (string.Format ("Invaild,  {0}Table Id already exists {1}", "TDParkspace", key));
				return;
			}
			m_DataCache.Add (key, memberInstance);
			m_DataList.Add (memberInstance);
		}
		
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		public static int count {
			get {
				return m_DataCache.Count;
			}
		}
		
		public static List<TDParkspace> dataList{
			get {
				return m_DataList;
			}
		}
		
		public static TDParkspace GetData(int  key)
		{
			if (m_DataCache.ContainsKey(key)) {
				return m_DataCache[key];
			}
			Log.w (string.Format ("Can't find key {0} in {1}", key,"TDParkspace"));
			return null;
		}//-end

		//private 
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "parkspace");
		private static Dictionary<int, TDParkspace> m_DataCache = new Dictionary<int, TDParkspace>();
		private static List<TDParkspace> m_DataList = new List<TDParkspace>();
	}
}
