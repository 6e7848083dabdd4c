using UnityEngine;

//PS name / experiment name / environment name
public class Infrastructure {
	private static Infrastructure infrastructure;

	private string experimentName;

	private SceneUnit.EnvironmentType environmentType;

	private string psName;

	/// <summary>
	/// Initializes a new instance of the <see cref="Infrastructure"/> class.
	/// The constructor should never been called.
	/// </summary>
	public Infrastructure() {
	}
	
	public static Infrastructure getInstance() {
		if (infrastructure == null) {
			infrastructure = new Infrastructure();
		}
		return infrastructure;
	}
	
	public string ExperimentName {
		get {
			return this.experimentName;
		}
		set {
			this.experimentName = value;
		}
	}

	public SceneUnit.EnvironmentType EnvironmentType {
		get {
			return this.environmentType;
		}
		set {
			this.environmentType = value;
		}
	}

	public string PSName {
		get {
			return this.psName;
		}
		set {
			this.psName = value;
		}
	}
}
