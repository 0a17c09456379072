/*
 * Test behaviour: in Start, each of four points at the corners of a square in the y = 0 plane is
 * run through the matrix from MatrixTools.GetShearMatrix(1,0,0,0,0,0) and logged.
 */
using Assets.Scripts.LanreRel.House.SweepModel;
using UnityEngine;

public class TestShearMatrix : MonoBehaviour
{
    Vector3[] vector3s = new Vector3[]
   {
        new Vector3(10,0,10),
        new Vector3(10,0,-10),
        new Vector3(-10,0,-10),
        new Vector3(-10,0,10),
   };
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < vector3s.Length; i++)
        {
            vector3s[i] = MatrixTools.GetShearMatrix(1,0,0,0,0,0).MultiplyPoint(vector3s[i]);
            Debug.Log(vector3s[i]);
        }
    }
}
