// Stand-in for the telemetry logger: LoggerStartup opens and closes a session, Logger (an ILogger) records runs and actions with their JSON data and a timestamp to the Unity log.
using System;
using SimpleJSON;
using UnityEngine;

public enum LoggedActions
{
	HOVER_OVER_DIALOG_CHOICE,
	STOP_HOVERING_DIALOG_CHOICE,
	SELECT_DIALOG_CHOICE,
	FINALIZE_DIALOG_CHOICE
}

public interface ILogger
{
	void BeginRun(string runName, JSONClass data);
	void EndRun(JSONClass data);
	void TakeAction(LoggedActions action, JSONClass data);
}

public class LoggerStartup : MonoBehaviour
{
	public void Begin()
	{
		if (Logger.sessionId != null)
			End();
		Logger.sessionId = Guid.NewGuid().ToString("N");
		Logger.Write("BEGIN_SESSION", null);
	}

	public void End()
	{
		if (Logger.sessionId == null)
			return;
		Logger.Write("END_SESSION", null);
		Logger.sessionId = null;
	}
}

public class Logger : ILogger
{
	public static string sessionId;
	static int s_Runs;
	int run;

	public void BeginRun(string runName, JSONClass data)
	{
		if (run != 0)
			EndRun(null);
		run = ++s_Runs;
		Write("BEGIN_RUN", data, run, runName ?? string.Empty);
	}

	public void EndRun(JSONClass data)
	{
		if (run == 0)
			Debug.LogWarning("[Logger] EndRun without a run");
		Write("END_RUN", data, run);
		run = 0;
	}

	public void TakeAction(LoggedActions action, JSONClass data)
	{
		if (run == 0)
			Debug.LogWarning("[Logger] " + action + " outside a run");
		Write(action.ToString(), data, run);
	}

	internal static void Write(string kind, JSONClass data, int run = 0, string runName = null)
	{
		JSONClass record = new JSONClass();
		record.Add("Time", DateTime.UtcNow.ToString("o"));
		record.Add("Session", sessionId ?? string.Empty);
		if (run != 0)
			record.Add("Run", run.ToString());
		if (runName != null)
			record.Add("RunName", runName);
		record.Add("Event", kind);
		if (data != null)
			record.Add("Data", data);
		Debug.Log("[Logger] " + record);
	}
}
