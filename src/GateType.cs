/// <summary>
/// Says what a gate does: change area, auto-transfer area or finish.
/// </summary>
[System.Serializable]
public enum GateType
{
	ChangeArea = 0,
	AutoTranferArea = 1,
	Finish = 2
}
