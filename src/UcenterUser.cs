/*
 * Token response: UcenterUser wraps code, message and a Data record holding the access token,
 * token type, expires_in and refresh token.
 */
using System;

[Serializable]
public class Data
{
	public string access_token { get; set; }
	public string token_type { get; set; }
	public int expires_in { get; set; }
	public string refresh_token { get; set; }
}
[Serializable]
public class UcenterUser
{
	public int code { get; set; }
	public string message { get; set; }
	public Data data { get; set; }
}
