/*
 * Holds a login's password, user name and ucenter_id as settable string properties.
 */
using System;
using FairyGUI;
using Assets.Scripts.App.Core;
using Newtonsoft.Json;
using UnityEngine;
using DestMath;
using UnityEngine.Networking;
using Newtonsoft.Json.Linq;
using Object = System.Object;

public class LoginInput
{
    public string pwd { get; set; }
    public string username { get; set; }
    public string ucenter_id { get; set; }
}
