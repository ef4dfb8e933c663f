/// <summary>
/// Bundles an action name with two float time values, all filled in by the constructor.
/// </summary>
public class ActionParams
{
	public string nameAction;
	public float oneTimeState;
	public float twoTimeState;

	public ActionParams(string _nameAction, float _oneTimeState, float _twoTimeState)
	{
		nameAction = _nameAction;
		oneTimeState = _oneTimeState;
		twoTimeState = _twoTimeState;
	}
}
