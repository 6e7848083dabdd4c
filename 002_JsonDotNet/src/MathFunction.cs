/*
 * Sticker for a single binary operation. Setup either creates and registers a new MathStateNode or
 * adopts the one passed in. It must run before SetLeft or SetRight, which do nothing while state
 * is null. Each frame the variable value is rebuilt from the two fields and the operator, and each
 * field is hidden once its side has a connection.
 */
using UnityEngine;
using UnityEngine.UI;

public class MathFunction : MonoBehaviour {

	public string operation;
	public Text operationDisplay;
	public InputField field1, field2;
	public VisualVariable v;
	public VariableNode set1, set2, get;
	private DraggableSticker ds;


	public MathStateNode state;
	
	void Start () {
		
	}


 	public void Setup (MathStateNode msn = null)
	{
		
		operationDisplay.text = operation;
		v.value = operation;
		v.owner = "";
		ds = transform.GetComponent<DraggableSticker> ();
		if (msn == null) {
			state = StateFactory.createStateWithPrefab (ScriptorControl.instance.variableManager.mathPrefab, ScriptorControl.instance.stickerManager) as MathStateNode;
			state.operation = operation;
			ScriptorControl.instance.stickerManager.stickers.Add (this.gameObject);
		} else {
			state = msn;
		}

		operationDisplay.text = state.operation;
		if(state.operation == "*")
			operationDisplay.alignment = TextAnchor.MiddleCenter;

		ds.state = state;

	}

	// Update is called once per frame
	void Update () {
		v.value = field1.text + operation + field2.text;

		//these bad boys just make sure that the input fields turn off when the variable fields gets a connection.
		field1.gameObject.SetActive (!set1.HasConnection ());
		field2.gameObject.SetActive (!set2.HasConnection ());
	}

	public void SetLeft(string s){
		if (state != null) {
			state.leftSide = s;
			ds.state = state;
			// The outgoing connection is refreshed only when one exists, after the new side is
			// stored in the state.
			if (get.HasConnection ()) {
				get.RefreshConnection ();
			}
		}
	}

	public void SetRight(string s){
		if (state != null) {
			state.rightSide = s;
			ds.state = state;
            if (get.HasConnection())
            {
                get.RefreshConnection();
            }
        }
    }
}
