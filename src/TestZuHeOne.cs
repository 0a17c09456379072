using Assets.Scripts.App.Module.Design;
using Assets.Scripts.UI;
using FairyGUI;
using Sabresaurus.SabreCSG;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Start and Update are both empty, so attaching this component changes nothing in the scene.
/// </summary>
public class TestZuHeOne : MonoBehaviour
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
