/*
 * Holds a sorting order number and a sorting layer name as public data for other code to read.
 */
using UnityEngine;

public class MySortingOrder : MonoBehaviour
{
    public int Order;
    public string OrderLayerName;
}
