/*
 * Plain data holders passed with store events: purchase results, verification results and product
 * listings; error defaults to "no_errors" unless a failure sets it.
 */
using UnityEngine;

public class IOSStoreKitResponce {
	public string productIdentifier;
	public string receipt;
	public string error = "no_errors";
}
public class IOSStoreKitVerificationResponce {
	
	public int status;
	public string receipt;
	public string orijinalJSON;
	
}

public class ProductTemplate {
	public string id;
	public string title;
	public string description;
	public string price;
	public string localizedPrice;
}
