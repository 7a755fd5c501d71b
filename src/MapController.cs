/*
 * Tags a map object with the zone it stands for.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapController : MonoBehaviour {

    public ZoneName ZoneName;

}
