// The start: the inspector wiring of an NGUI UIButton's On Click list (target + method), which the
// stand-in UIButton does not have. Used by the option switches (OptionSelect.ClickON / ClickOFF).
using UnityEngine;

public class OnClickCall : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;

	void OnClick()
	{
		if (null != target)
			target.SendMessage(method);
	}
}
