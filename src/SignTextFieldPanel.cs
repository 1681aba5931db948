/*
 * Each frame the two panels are dimmed to 0.6 alpha until their labels have text: field1 needs at
 * least 2 characters, field2 at least 1.
 */
using UnityEngine;

public class SignTextFieldPanel : MonoBehaviour {

	public UILabel lab_field1;
	public UILabel lab_field2;
	
	
	public UIPanel pan_field1;
	public UIPanel pan_field2;
	// Update is called once per frame
	void Update () {
		if(lab_field1.text.Length > 1){
			pan_field1.alpha = 1;
		}else{
			pan_field1.alpha = 0.6f;
		}
		if(lab_field2.text.Length > 0){
			pan_field2.alpha = 1;
		}else{
			pan_field2.alpha = 0.6f;
		}
	}
}
