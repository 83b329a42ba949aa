/*
 * Single-button native message popup: created and shown in one step, dispatching "complete" once
 * the button callback arrives.
 */
using UnityEngine;
	
public class IOSMessage : BaseIOSPopup {
	
	public string ok;
	
	public static IOSMessage Create(string title, string message) 
	{
		return IOSMessage.Create(title, message, "Ok");
	}
	
	public static IOSMessage Create(string title, string message, string ok) {
		GameObject go = new GameObject("IOSPopUp");
		IOSMessage popup =  go.AddComponent<IOSMessage>();
		popup.title = title;
		popup.message = message;
		popup.ok = ok;
		popup.init();
		return popup;
	}
	
	
	public void init() {
		IOSNative.showMessage(title, message, ok);
	}
			
	public void onPopUpCallBack(string buttonIndex) {
			// The button index is ignored since there is only one button; the popup object is
			// destroyed after dispatch.
			dispatch("complete");
			GameObject.Destroy(gameObject);
	}
	
}
