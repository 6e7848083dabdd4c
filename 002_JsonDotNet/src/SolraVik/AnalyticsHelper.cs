/*
 * Fans session, run and dialog-choice events out to a list of analytics back ends chosen by
 * inspector flags. Analytics builds that list in Initialize, and each of its public event methods
 * loops over the list and forwards the call; the choice methods also pass the current scene name
 * read from SceneSaveLoad.instance. AnalyticsBase gives every event a default that logs an
 * "Unimplemented" error, so a subclass must override each event it can receive. The console back
 * end writes readable log lines, the logger back end packs choice data into a JSON object for
 * TheLogger, and the Unity back end only logs at session start that the service must be enabled.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

namespace SolraVik
{
	public class Analytics : MonoBehaviour
	{
		/// <summary>
		/// Handed to the logger back end when it is created; that back end uses it to begin and end
		/// sessions.
		/// </summary>
		public LoggerStartup logger;
		public bool useUnityAnalytics;
		public bool useConsoleOutput;
		public bool preventAnalyticsFromUnityEditor = true;
		public bool useScooperLogger = true;

		/// <summary>
		/// Back ends are added as logger, then Unity, then console, and every event reaches them in
		/// that order.
		/// </summary>
		private List<AnalyticsBase> platforms = new List<AnalyticsBase>();

		/// <summary>
		/// Setup runs first so the back ends exist before the session and then the run are opened.
		/// </summary>
		void Start()
		{
			Initialize();
			BeginSession();
			BeginRun();
		}

		/// <summary>
		/// Each call appends the enabled back ends, so a second call registers another copy of each
		/// and events are then forwarded twice.
		/// </summary>
		public void Initialize()
		{
			// The logger reference is assigned before the back end is added, because its
			// BeginSession and EndSession call straight into it.
			if (useScooperLogger)
			{
				var analytics = new AnalyticsScooperLogger();
				analytics.logger = logger;
				platforms.Add(analytics);
			}
			if (useUnityAnalytics)
			{
				platforms.Add(new AnalyticsUnity());
			}
			if (useConsoleOutput)
			{
				platforms.Add(new AnalyticsConsole());
			}

			foreach (var platform in platforms)
			{
				Debug.Log("[Analytics] Platform activated: " + platform);
			}
		}

		public void BeginSession()
		{
			foreach (var platform in platforms)
			{
				platform.BeginSession();
			}
		}

		public void EndSession()
		{
			foreach (var platform in platforms)
			{
				platform.EndSession();
			}
		}

		public void BeginRun()
		{
			foreach (var platform in platforms)
			{
				platform.BeginRun();
			}
		}

		public void EndRun()
		{
			foreach (var platform in platforms)
			{
				platform.EndRun();
			}
		}

		/// <summary>
		/// choicePosition, choiceNode and atNode pass through unchanged; SceneSaveLoad.instance
		/// must exist whenever a choice event fires, since the scene name is read from it on every
		/// forward.
		/// </summary>
		public void ChoiceHoverStart(int choicePosition, int choiceNode, int atNode, string text)
		{
			foreach (var platform in platforms)
			{
				platform.ChoiceHoverStart(SceneSaveLoad.instance.currentScriptorSaveName, choicePosition, choiceNode, atNode, text);
			}
		}

		public void ChoiceHoverEnd(int choicePosition, int choiceNode, int atNode, string text)
		{
			foreach (var platform in platforms)
			{
				platform.ChoiceHoverEnd(SceneSaveLoad.instance.currentScriptorSaveName, choicePosition, choiceNode, atNode, text);
			}
		}

		public void ChoiceSelect(int choicePosition, int choiceNode, int atNode, string text)
		{
			foreach (var platform in platforms)
			{
				platform.ChoiceSelect(SceneSaveLoad.instance.currentScriptorSaveName, choicePosition, choiceNode, atNode, text);
			}
		}

		public void ChoiceConfirm(int choicePosition, int choiceNode, int atNode, string text)
		{
			foreach (var platform in platforms)
			{
				platform.ChoiceConfirm(SceneSaveLoad.instance.currentScriptorSaveName, choicePosition, choiceNode, atNode, text);
			}
		}
	}
}

/// <summary>
/// Every event here defaults to logging an error, so a back end that lacks an override shows up in
/// the log.
/// </summary>
public class AnalyticsBase
{
	public virtual void BeginSession()
	{
		Debug.LogError("[Analytics] Unimplemented");
	}

	public virtual void EndSession()
	{
		Debug.LogError("[Analytics] Unimplemented");
	}

	public virtual void BeginRun()
	{
		Debug.LogError("[Analytics] Unimplemented");
	}

	public virtual void EndRun()
	{
		Debug.LogError("[Analytics] Unimplemented");
	}

	public virtual void ChoiceHoverStart(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		Debug.LogError("[Analytics] Unimplemented");
	}

	public virtual void ChoiceHoverEnd(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		Debug.LogError("[Analytics] Unimplemented");
	}

	public virtual void ChoiceSelect(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		Debug.LogError("[Analytics] Unimplemented");
	}

	public virtual void ChoiceConfirm(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		Debug.LogError("[Analytics] Unimplemented");
	}
}

/// <summary>
/// Writes one Debug.Log line per event; choice lines list scene, at node, choice node, position and
/// text in that order, whatever the parameter order.
/// </summary>
public class AnalyticsConsole : AnalyticsBase
{
	public override void BeginSession()
	{
		Debug.Log("[Analytics] Begin Session");
	}

	public override void EndSession()
	{
		Debug.Log("[Analytics] End Session");
	}

	public override void BeginRun()
	{
		Debug.Log("[Analytics] Begin Run");
	}

	public override void EndRun()
	{
		Debug.Log("[Analytics] End Run");
	}

	public override void ChoiceHoverStart(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		Debug.Log("[Analytics] Choice Hover Start - Scene: " + sceneName + " At Node: " + atNode
			+ " Choice Node: " + choiceNode + " Choice Position: " + choicePosition + " Text: " + text);
	}

	public override void ChoiceHoverEnd(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		Debug.Log("[Analytics] Choice Hover End - Scene: " + sceneName + " At Node: " + atNode
			+ " Choice Node: " + choiceNode + " Choice Position: " + choicePosition + " Text: " + text);
	}

	public override void ChoiceSelect(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		Debug.Log("[Analytics] Choice Hover Select - Scene: " + sceneName + " At Node: " + atNode
			+ " Choice Node: " + choiceNode + " Choice Position: " + choicePosition + " Text: " + text);
	}

	public override void ChoiceConfirm(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		Debug.Log("[Analytics] Choice Confirm - Scene: " + sceneName + " At Node: " + atNode
			+ " Choice Node: " + choiceNode + " Choice Position: " + choicePosition + " Text: " + text);
	}
}


/// <summary>
/// Session events go to the assigned LoggerStartup, while run and choice events go to the shared
/// TheLogger.instance.
/// </summary>
public class AnalyticsScooperLogger : AnalyticsBase
{
	public LoggerStartup logger;
	public override void BeginSession()
	{
		logger.Begin();
	}

	public override void EndSession()
	{
		logger.End();
	}

	public override void BeginRun()
	{
		// The run is begun with an empty string and null for its two arguments.
		TheLogger.instance.BeginRun(string.Empty, null);
	}

	public override void EndRun()
	{
		TheLogger.instance.EndRun(null);
	}

	/// <summary>
	/// Each choice event builds a JSONClass holding the text, the three numbers as strings (e.g.
	/// choiceNode 7 becomes "7") and the scene name, then logs it under the action that matches the
	/// event.
	/// </summary>
	public override void ChoiceHoverStart(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		var data = new JSONClass();
		data.Add("ChoiceString", text);
		data.Add("ChoiceNode", choiceNode.ToString());
		data.Add("AtNode", atNode.ToString());
		data.Add("ChoicePosition", choicePosition.ToString());
		data.Add("SceneName", sceneName);
		
		TheLogger.instance.TakeAction(LoggedActions.HOVER_OVER_DIALOG_CHOICE, data);

	}

	public override void ChoiceHoverEnd(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		var data = new JSONClass();
		data.Add("ChoiceString", text);
		data.Add("ChoiceNode", choiceNode.ToString());
		data.Add("AtNode", atNode.ToString());
		data.Add("ChoicePosition", choicePosition.ToString());
		data.Add("SceneName", sceneName);

		TheLogger.instance.TakeAction(LoggedActions.STOP_HOVERING_DIALOG_CHOICE, data);
	}

	public override void ChoiceSelect(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		var data = new JSONClass();
		data.Add("ChoiceString", text);
		data.Add("ChoiceNode", choiceNode.ToString());
		data.Add("AtNode", atNode.ToString());
		data.Add("ChoicePosition", choicePosition.ToString());
		data.Add("SceneName", sceneName);

		TheLogger.instance.TakeAction(LoggedActions.SELECT_DIALOG_CHOICE, data);
	}

	public override void ChoiceConfirm(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
		var data = new JSONClass();
		data.Add("ChoiceString", text);
		data.Add("ChoiceNode", choiceNode.ToString());
		data.Add("AtNode", atNode.ToString());
		data.Add("ChoicePosition", choicePosition.ToString());
		data.Add("SceneName", sceneName);

		TheLogger.instance.TakeAction(LoggedActions.FINALIZE_DIALOG_CHOICE, data);
	}
}

/// <summary>
/// Only BeginSession does anything, logging an error; every other event is overridden with an empty
/// body so the base-class error is not logged.
/// </summary>
public class AnalyticsUnity : AnalyticsBase
{
	public override void BeginSession()
	{
		Debug.LogError("Unity analytics must be enabled in the services window");
	}

	public override void EndSession()
	{
	}

	public override void BeginRun()
	{
	}

	public override void EndRun()
	{
	}

	public override void ChoiceHoverStart(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
	}

	public override void ChoiceHoverEnd(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
	}

	public override void ChoiceSelect(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
	}

	public override void ChoiceConfirm(string sceneName, int choicePosition, int choiceNode, int atNode, string text)
	{
	}
}
