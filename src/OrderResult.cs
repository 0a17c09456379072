/*
 * Result of an order upload: two lists of key/value guid pairs plus a text message. The
 * constructor initialises all three to empty values, so a newly built RtnJson never holds null
 * lists.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RtnJson
{
	[UnityEngine.SerializeField]
	public List<RtnJsonItem> custorderGuid;

	[UnityEngine.SerializeField]
	public List<RtnJsonItem> custGuid;

	[UnityEngine.SerializeField]
	public string rtnInfo;

	public RtnJson()
	{
		custorderGuid = new List<RtnJsonItem>();

		custGuid = new List<RtnJsonItem>();

		rtnInfo = string.Empty;
	}
}

[Serializable]
public class RtnJsonItem
{
	[UnityEngine.SerializeField]
	public string key; // CustomerOrderData的guid

	[UnityEngine.SerializeField]
	public string value; // CustomerDesignData的guid

	public RtnJsonItem(string _key, string _value)
	{
		key = _key;
		value = _value;
	}
}
