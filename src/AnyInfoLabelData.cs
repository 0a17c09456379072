/*
 * A component that only holds a label reference and two bar references assigned in the inspector.
 */
using UnityEngine;
using Assets.Scripts.Comm;

public class AnyInfoLabelData : MonoBehaviour
{
    public AnyInfoLabel anyInfoLabel;
    public GALSARENBase attachMinBar;
    public GALSARENBase attachMaxBar;
}
