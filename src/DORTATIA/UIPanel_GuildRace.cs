/*
 * Builds the guild race map panel with one GuildRace_CastleInfo per weekday and fills each slot
 * from DataManager's castle list whenever the panel is shown. Awake binds the seven map buttons
 * once, and Show resizes the panel, repaints the castles and updates the siege new mark.
 */
using UnityEngine;
using System.Collections.Generic;


namespace DORTATIA
{
	public class UIPanel_GuildRace : UIPanel {
		GuildRace_CastleInfo[] castle_UI;

		protected override void Awake() {
			base.Awake();

			Transform map_Tr = Find( "Panel_Map");
			string button_Text = "Button_Icon_0";

			// Seven slots, one per DayOfWeek value. Slot i binds the child named Button_Icon_0
			// plus i+1, so slot 0 uses Button_Icon_01 and slot 6 uses Button_Icon_07, and a
			// missing child leaves that slot's UI fields unset.
			castle_UI = new GuildRace_CastleInfo[7];

			for( int i = 0 ; i < 7 ; ++i ) {
				castle_UI[i] = new GuildRace_CastleInfo();

				string findText = button_Text + (i+1);

				Transform find_Tr = map_Tr.Find( findText );
				if( find_Tr != null ) {
					castle_UI[i].Set_UI_Trans( find_Tr );
				}
			}
		}

		public override void Show() {

			base.Show();

			SetSizeDeltaToOne();
			Refresh();
			SetNewMark();
		}

		void Refresh() {
			List<Packet.Data.GuildRaceCastellanData> CastellanData = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_CASTLLAN;
			if( CastellanData.Count > 0 ) {
				foreach( Packet.Data.GuildRaceCastellanData data in CastellanData ) {
					// The slot index is the DayOfWeek value, with Sunday as 0 and Saturday as 6,
					// so Sunday's castle goes to Button_Icon_01.
					int Convert_Num = Convert_To_Num( data.DayOfWeek );

					castle_UI[Convert_Num].Set_Castllan_Data( data );
				}
			}
		}

		int Convert_To_Num( System.DayOfWeek Days ) {
			int Convert_Num = -1;

			switch( Days ){
			case System.DayOfWeek.Monday:
				Convert_Num = (int)System.DayOfWeek.Monday;
				break;
			case System.DayOfWeek.Tuesday:
				Convert_Num = (int)System.DayOfWeek.Tuesday;
				break;
			case System.DayOfWeek.Wednesday:
				Convert_Num = (int)System.DayOfWeek.Wednesday;
				break;
			case System.DayOfWeek.Thursday:
				Convert_Num = (int)System.DayOfWeek.Thursday;
				break;
			case System.DayOfWeek.Friday:
				Convert_Num = (int)System.DayOfWeek.Friday;
				break;
			case System.DayOfWeek.Saturday:
				Convert_Num = (int)System.DayOfWeek.Saturday;
				break;
			case System.DayOfWeek.Sunday:
				Convert_Num = (int)System.DayOfWeek.Sunday;
				break;
			}

			return Convert_Num;
		}

		/// <summary>
		/// Sets the Siege new mark when either the play count mark or the reward guild mark is set,
		/// and clears it otherwise.
		/// </summary>
		void SetNewMark() {
			bool bIsNewMark = false;

			if(MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_Guild(eNewMark_Guild.GuildRacePlayCount))
				bIsNewMark = true;

			if(MonoSingleton<DataManager, DontDestroyable>.inst.GetNewMark_Guild(eNewMark_Guild.GuildRaceReward))
				bIsNewMark = true;

			MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_PvP( ePvPMain.Siege, bIsNewMark );
		}
	}
}
