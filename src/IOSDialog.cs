/*
 * Native popup wrappers that keep their text on an event-dispatching component, show a two-button
 * native dialog right away, and await a native callback.
 */
using UnityEngine;
using System;
	
public class BaseIOSPopup : EventDispatcher  {
	public string title;
	public string message;
};

public class IOSDialog : BaseIOSPopup {
	public string yes;
	public string no;
	
	public static IOSDialog Create(string title, string message) {
		return IOSDialog.Create(title, message, "No", "Yes");
	}
	
	public static IOSDialog Create(string title, string message, string yes, string no) {
		GameObject go = new GameObject("IOSPopUp");
		IOSDialog dialog =  go.AddComponent<IOSDialog>();
		dialog.title = title;
		dialog.message = message;
		dialog.yes = yes;
		dialog.no = no;
		// Create shows the dialog immediately, so callers attach listeners to the returned object
		// after it is already on screen.
		dialog.init();
		return dialog;
	}
	
	
	public void init() {
		IOSNative.showDialog(title, message, yes, no);
	}
			
	public void onPopUpCallBack(string buttonIndex) {
		// Index 0 maps to NO and 1 to YES; any other index dispatches nothing, but the object is
		// still destroyed.
		int index =  System.Convert.ToInt16(buttonIndex);
		switch(index) {
			case 0:
				dispatch("complete", IOSDialogResult.NO);
			break;
			case 1:
				dispatch("complete", IOSDialogResult.YES);
			break;
		}
		
		GameObject.Destroy(gameObject);
	}
	
}
