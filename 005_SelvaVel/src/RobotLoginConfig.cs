/*
 * Loads a comma-separated file that maps an int type id to a byte standard type id into a static
 * dictionary. The first line is skipped, as are empty lines, and a later row overwrites an earlier
 * row with the same id.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Text;


public class RobotLoginConfig {
	public static Dictionary<int, byte> StandardRobotTypeTab = new Dictionary<int, byte>();

	private static RobotLoginConfig m_instance;
	public static RobotLoginConfig Instance {
		get {
			if(m_instance == null) {
				m_instance = new RobotLoginConfig();
			}
			return m_instance;
		}
	}

	private RobotLoginConfig() {

	}

	public static Dictionary<int, byte> GetConfig() {
		return StandardRobotTypeTab;
	}

	public static void LoadConfig(string path) {
		// A missing file throws FileNotFoundException before anything is read.
		if(!File.Exists(path)) {
			throw new FileNotFoundException("file not found : " + path);
		}

		string content = File.ReadAllText(path, Encoding.UTF8);
		StringReader sr = new StringReader(content);
		// skip first line
		string strLine1 = sr.ReadLine();
		string strLine = "";
		while((strLine = sr.ReadLine()) != null) {
			if(strLine == "") {
				continue;
			}
			string[] entityString = strLine.Split(',');
			ParseEntityString(entityString);
		}
	}

	/// <summary>
	/// Fewer than two fields throw IndexOutOfRangeException and non-numeric text throws
	/// FormatException; either is printed and then rethrown, which stops LoadConfig. Fields after
	/// the second are ignored.
	/// </summary>
	public static void ParseEntityString(string[] entityString) {
		try {
			int realTypeID = Convert.ToInt32(entityString[0]);
			// The cast keeps only the low byte, so "300" becomes 44.
			byte standTypeID = (byte)Convert.ToInt32(entityString[1]);
			if(StandardRobotTypeTab.ContainsKey(realTypeID)) {
				StandardRobotTypeTab[realTypeID] = standTypeID;
			} else {
				StandardRobotTypeTab.Add(realTypeID, standTypeID);
			}
		} catch(Exception e) {
			Utility.PrintException(e);
			throw e;
		}
	}

}
