using UnityEngine;
using System.Net.Mail;
using Assets.Comm.Scripts;
using Newtonsoft.Json;

public class tess : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

  
}
