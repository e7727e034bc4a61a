namespace DORTATIA
{
	//' ==================================================
	//' class : CharacterGrowInfoData
	//' date   : 2015.04.10
	//' 캐릭터 성장 정보 클래스
	//' ==================================================
	public class CharacterGrowInfoData
	{
		public int		Level;	           //레벨

		public int		HealthPoint;	   //HP

		public int		AttackPoint;	   //공격력

		public int		DefencePoint;	   //방어력

		public int		Accuracy;	       //명중

		public int		Critical;	       //치명타 적중률

		public int		Critical_Damage;    //치명타 피해

		public int		Effect_Accuracy;	//상태이상 공격 적중률

		public int		Evasion;	       //회피율

		public int		Block;	           //막기율

		public int		Effect_Resist;	   //상태이상 저항력

		public int		Justice_Resist;	   //정의 상태이상 저항력

		public int		Proprieties_Resist;  //예의 상태이상 저항력

		public int		Benevolence_Resist;  //인덕 상태이상 저항력

		public int		Wisdom_Resist;       //지혜 상태이상 저항력
	}

	//' ==================================================
	//' class : CharacterGrowInfo
	//' date   : 2015.04.10
	//' 캐릭터 성장 정보 Loader
	//' ==================================================
	public class CharacterGrowInfo : CSVLoader<CharacterGrowInfoData>
    {
		public CharacterGrowInfo()
			: base("CharacterGrowInfo", "Data/BaseLoadInfo")
		{
		}

		#region override function
		/// <summary>
		/// Fifteen columns in the same order as the fields, one row per level; a repeated level
		/// throws on Add.
		/// </summary>
		public override void SetData (ref string[] column_)
		{
			CharacterGrowInfoData info = new CharacterGrowInfoData ();

			int idx = 0;
			info.Level = ParseInt ( column_[idx++] );
			info.HealthPoint = ParseInt ( column_[idx++] );
			info.AttackPoint = ParseInt ( column_[idx++] );
			info.DefencePoint = ParseInt ( column_[idx++] );
			info.Accuracy = ParseInt ( column_[idx++] );
			info.Critical = ParseInt ( column_[idx++] );
			info.Critical_Damage = ParseInt ( column_[idx++] );
			info.Effect_Accuracy = ParseInt ( column_[idx++] );
			info.Evasion = ParseInt ( column_[idx++] );
			info.Block = ParseInt ( column_[idx++] );
			info.Effect_Resist = ParseInt ( column_[idx++] );
			info.Justice_Resist = ParseInt ( column_[idx++] );
			info.Proprieties_Resist = ParseInt ( column_[idx++] );
			info.Benevolence_Resist = ParseInt ( column_[idx++] );
			info.Wisdom_Resist = ParseInt ( column_[idx++] );

			_dictionary.Add (info.Level, info);
		}
		#endregion
    }
}
