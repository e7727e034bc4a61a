namespace DORTATIA
{
	/// <summary>
	/// State of a skill cool time button, as CoolTime.GetCoolTimeBtnInfo reports it.
	/// </summary>
	public class CoolTimeBtnInfo
	{
		public bool bEnableBtnUse;
		public float fSkillStartTime;
		public float fAddCoolTime;
		public float fDeltaTime;
		public float fMaxTime;
	}
}
