using UnityEngine;

/// <summary>
/// Cash dropped by an enemy; the base collects it on touch.
/// </summary>
public class CashBehavior : MonoBehaviour {
	private int value;

	public void setValue (int inValue) {
		value = inValue;
	}

	// Sent by the base, maybe in the frame the cash appears, so the look-up is made here.
	public void collectCash () {
		InGameVariables ingame = GameObject.Find ("InGameVariables").GetComponent<InGameVariables> ();
		ingame.AddMoneyCumul ((int)(value * ingame.getCashMod ()));
		Destroy (gameObject);
	}
}
