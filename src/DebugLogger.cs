// define this symbol, if you want DEBUG log

#define DEBUG_LEVEL_LOG


using UnityEngine;
using System.Diagnostics;


/// <summary>
/// debug class.
/// </summary>
public class DebugLogger  {

	/// <summary>
	/// Calls compile in only where one of the listed symbols is defined at the call site, so the
	/// #define above reaches only this file's calls. Defining DEBUG_LEVEL_ERROR keeps log, warn and
	/// error calls.
	/// </summary>
	[Conditional("DEBUG_LEVEL_LOG")]
	[Conditional("DEBUG_LEVEL_WARN")]
	[Conditional("DEBUG_LEVEL_ERROR")]
	public static void log( object format, params object[] paramList ) {
		// A string is treated as a format pattern for paramList; any other object is logged as it
		// is and paramList is ignored.
		if(format is string) {
			string message = string.Format(format as string, paramList);
			UnityEngine.Debug.Log(message );
		} else {
			UnityEngine.Debug.Log(format );
		}
	}

	/// <summary>
	/// Dropped when only DEBUG_LEVEL_LOG is defined.
	/// </summary>
	[Conditional("DEBUG_LEVEL_ERROR")]
	[Conditional("DEBUG_LEVEL_WARN")]
	public static void warn( object format, params object[] paramList ) {
		if(format is string) {
			string message = string.Format(format as string, paramList);
			UnityEngine.Debug.LogWarning(message );
		} else {
			UnityEngine.Debug.LogWarning(format );
		}
	}

	[Conditional("DEBUG_LEVEL_ERROR")]
	public static void error(object format,  params object[] paramList) {
		if(format is string) {
			string message = string.Format(format as string, paramList);
			UnityEngine.Debug.LogError(message );
		} else {
			UnityEngine.Debug.LogError(format );
		}

	}


	[Conditional("DEBUG_LEVEL_LOG")]
	[Conditional("UNITY_EDITOR")]
	public static void assert(bool condition)  {
		// This overload pauses the editor on failure, while the two-argument one does not.
		assert(condition, string.Empty, true);
	}

	[Conditional("DEBUG_LEVEL_LOG")]
	[Conditional("UNITY_EDITOR")]
	public static void assert(bool condition, string assertString)  {
		assert( condition, assertString, false);
	}

	[Conditional("DEBUG_LEVEL_LOG")]
	[Conditional("UNITY_EDITOR")]
	public static void assert(bool condition, string assertString, bool pauseOnFail) {
		if (condition==false) {
			UnityEngine.Debug.LogError("assert failed! " + assertString);
			if( pauseOnFail == true) {
				// Debug.Break pauses playback in the editor.
				UnityEngine.Debug.Break();
			}
		}
	
		
	}



}
