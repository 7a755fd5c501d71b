/*
 * Frame exposing the mail content panel as a public serialized field.
 */
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MailBoxPanel : MonoFrame
{
    [SerializeField]
    public MailContentPanel mailContent;
}
