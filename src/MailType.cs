/// <summary>
/// Tells notice mail from gift mail.
/// </summary>
[System.Serializable]
public enum MailType
{
	Noti = 0,
	Gift = 1
}
