/*
 * Declares setup, teardown, JSON node handling and error text for an adapter.
 */
using SimpleJSON;
using UnityEngine;

public interface IAdapter {

	#region Public Methods

	void Init();
	void Fini();
	void Handle(JSONClass node);
	string Error();

	#endregion
}
