/*
 * Domain list response made of code, message and a string-keyed dictionary of DomainItem. All
 * members are auto-properties rather than fields, and DomainItem is not marked [Serializable].
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UcenterDomain
{
	public int code { get; set; }
	public string message { get; set; }
	public Dictionary<string, DomainItem> data { get; set; }
}

public class DomainItem
{
	public int id { get; set; }
	public string name { get; set; }
	public string description { get; set; }
	public string created_at { get; set; }
	public string updated_at { get; set; }
}
