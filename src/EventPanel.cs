/*
 * A MonoFrame component whose Start and Update hooks are empty.
 */
using Sydelio.Common;
using UnityEngine;

public class EventPanel : MonoFrame
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
