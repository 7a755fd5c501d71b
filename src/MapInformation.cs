using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

public class MapInformation : UnityEngine.ScriptableObject
{
    public List<MapSection> Sections;
}
