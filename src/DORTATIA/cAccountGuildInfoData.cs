/*
 * Holds the account's own guild membership: its guild serial, name and several guild timestamps.
 * SetUp fills these from the account load result, and Apply and the Apply_ setters update them
 * afterwards. Apply and Apply_GuildSN store the current local time under
 * eObscuredPrefs.GuildJoinTime when the stored serial is still 0. Apply also passes the incoming
 * serial to ApplyGuildMatchUpDeckInit, which uses the DataManager's IsJoiningGuild flag to decide
 * whether to ask the server to reset the guild match-up decks. On success the reply handler
 * unequips every equipped skill and item in those decks locally and clears the flag.
 */
using System;

using Packet;
using Packet.Base;
using Packet.Data;

namespace DORTATIA
{
    [Serializable]
    public class cAccountGuildInfoData
    {
	    private long		_GuildSN;
		private string		_GuildName;
		private	DateTime	_dtGuildDropOutTime;
		private DateTime	_dtGuildDestroyTime;
		private DateTime	_dtGuildAttendanceTime;
		private DateTime	_dtGuildAttendanceRewardTime;
		private DateTime	_dtGuildRaceRewardTime;

		#region Properties
		/// <summary>
		/// The private setters are empty, so assigning through these properties changes nothing;
		/// state is written only to the fields, by SetUp and the Apply methods.
		/// </summary>
		public	long		GUILD_SN						{ get { return _GuildSN;						} private set{} }
		public	string		GUILD_NAME						{ get { return _GuildName;						} private set{} }
		public	DateTime	GUILD_DROPOUT_TIME				{ get { return _dtGuildDropOutTime;				} private set{} }
		public	DateTime	GUILD_DESTROY_TIME				{ get { return _dtGuildDestroyTime;				} private set{} }
		public	DateTime	GUILD_ATTENDANCE_TIME			{ get { return _dtGuildAttendanceTime;			} private set{} }
		public	DateTime	GUILD_ATTENDANCE_REWARD_TIME	{ get { return _dtGuildAttendanceRewardTime;	} private set{} }
		public	DateTime	GUILD_RACE_REWARD_TIME			{ get { return _dtGuildRaceRewardTime;			} private set{} }
		#endregion // Properties

		#region SetUp
		/// <summary>
		/// Fills every field from the load result, and a null packet leaves all fields unchanged.
		/// Only the packet itself is null-checked; the nested AccountData, AccountInfoData and
		/// AccountGuildInfoData are dereferenced directly. Unlike Apply, it touches neither
		/// GuildJoinTime nor IsJoiningGuild.
		/// </summary>
		public void SetUp( PKTAccountDataLoadResult pkt_ )
		{
			if( pkt_ == null )
				return;

			// GuildName는 PKTAccountDataLoadResult에서만 제공되는 정보
			_GuildName				= pkt_.GuildName;

			_GuildSN				= pkt_.AccountData.AccountInfoData.AccountGuildInfoData.Guild_SN;
			_dtGuildDropOutTime		= pkt_.AccountData.AccountInfoData.AccountGuildInfoData.GuildDropOutDateTime;
			_dtGuildDestroyTime		= pkt_.AccountData.AccountInfoData.AccountGuildInfoData.GuildDestroyDateTime;
			_dtGuildAttendanceTime	= pkt_.AccountData.AccountInfoData.AccountGuildInfoData.GuildAttendanceDateTime;
			_dtGuildAttendanceRewardTime = pkt_.AccountData.AccountInfoData.AccountGuildInfoData.GuildAttendanceRewardDateTime;
			_dtGuildRaceRewardTime	= pkt_.AccountData.AccountInfoData.AccountGuildInfoData.GuildRaceRewardDateTime;
		}

		/// <summary>
		/// Updates the serial and timestamps from a server guild record but leaves _GuildName
		/// alone, which only SetUp and Apply_GuildName set.
		/// </summary>
		public void Apply( AccountGuildInfoData accountGuildInfoData_ )
		{
			if( accountGuildInfoData_ == null )
				return;

			// The join time is written whenever the stored serial is 0 before this update,
			// whatever the incoming serial is.
			if( _GuildSN == 0 )
			{
				DataManager dataMng = MonoSingleton<DataManager, DontDestroyable>.inst;

				dataMng.SetObscuredPrefs( eObscuredPrefs.GuildJoinTime, DateTime.Now.ToString() );
			}

			// Called before the fields are overwritten, but it reads only the incoming serial, not
			// _GuildSN.
			ApplyGuildMatchUpDeckInit( accountGuildInfoData_.Guild_SN );

			_GuildSN						= accountGuildInfoData_.Guild_SN;
			_dtGuildDropOutTime				= accountGuildInfoData_.GuildDropOutDateTime;
			_dtGuildDestroyTime				= accountGuildInfoData_.GuildDestroyDateTime;
			_dtGuildAttendanceTime			= accountGuildInfoData_.GuildAttendanceDateTime;
			_dtGuildAttendanceRewardTime	= accountGuildInfoData_.GuildAttendanceRewardDateTime;
			_dtGuildRaceRewardTime			= accountGuildInfoData_.GuildRaceRewardDateTime;
		}

		/// <summary>
		/// Two-step handshake on IsJoiningGuild: any call that does not send sets the flag, and a
		/// call with serial 0 while the flag is set sends the reset request. Example: flag false,
		/// serial 0, so the flag becomes true and nothing is sent; the next call with serial 0
		/// sends the request. Only a SUCCEED reply clears the flag again.
		/// </summary>
		public void ApplyGuildMatchUpDeckInit( long guildSN_ )
		{
			if( guildSN_ == 0 && MonoSingleton<DataManager, DontDestroyable>.inst.IsJoiningGuild )
			{
				SendPkt_GuildMatchUpDeckInitialize();
			}
			else
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.IsJoiningGuild = true;
			}
		}

		public void Apply_GuildSN( long GuildSN_ )
		{
			// Same join-time rule as Apply: written only while the stored serial is still 0. This
			// setter does not go through ApplyGuildMatchUpDeckInit.
			if( _GuildSN == 0 )
			{
				DataManager dataMng = MonoSingleton<DataManager, DontDestroyable>.inst;
				dataMng.SetObscuredPrefs( eObscuredPrefs.GuildJoinTime, DateTime.Now.ToString() );
			}

		    _GuildSN = GuildSN_;
		}

		public void Apply_GuildName( string GuildName_ )
		{
			_GuildName = GuildName_;
		}

		public void Apply_GuildDropOut( DateTime dtGuildDropOutTime_ )
		{
			_dtGuildDropOutTime		= dtGuildDropOutTime_;
		}

		public void Apply_GuildDestroy( DateTime dtGuildDestroyTime_ )
		{
			_dtGuildDestroyTime		= dtGuildDestroyTime_;
		}

		public void Apply_GuildAttendance( DateTime dtGuildAttendance_ )
		{
			_dtGuildAttendanceTime	= dtGuildAttendance_;
		}

		public void Apply_GuildAttendanceReward( DateTime dtGuildAttendanceReward_ )
		{
			_dtGuildAttendanceRewardTime	= dtGuildAttendanceReward_;
		}

		public void Apply_GuildRaceReward( DateTime dtGuildRaceRewardTime_ )
		{
			_dtGuildRaceRewardTime = dtGuildRaceRewardTime_;
		}
		#endregion // SetUp

		#region Network
		/// <summary>
		/// Sends the account serial and auth key held by DataManager and registers
		/// RecvPkt_GuildMatchUpDeckInitialize as the reply callback.
		/// </summary>
		private void SendPkt_GuildMatchUpDeckInitialize()
		{
			PKTGuildMatchUpDeckInitialize sendPacket = new PKTGuildMatchUpDeckInitialize();
			sendPacket.AccountSN	= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			sendPacket.AuthKey		= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket( sendPacket, RecvPkt_GuildMatchUpDeckInitialize );
		}

		private void RecvPkt_GuildMatchUpDeckInitialize( IPacket pkt_ )
		{
			PKTGuildMatchUpDeckInitializeResult recvPacket = (PKTGuildMatchUpDeckInitializeResult)pkt_;

			switch( recvPacket.ResultCode )
			{
			// On success the client mirrors the server's reset: every equipped skill and item in
			// each GuildMatchUpDeck is detached from both its storage entry and its deck slot.
			case Packet.PKTGuildMatchUpDeckInitializeResult.eResultCode.SUCCEED:
				{
					var guildMatchUpDeck = MonoSingleton<DataManager, DontDestroyable>.inst.DictSkillDeckData[Packet.DataType.eDeckType.GuildMatchUpDeck];

					for( int index = 0;index < guildMatchUpDeck.Length;++index )
					{
						foreach( eSkillSlotType type in Utility.Fn.EachEnum<eSkillSlotType>( eSkillSlotType.Active, eSkillSlotType.Passive ) )
						{
							for( int i = 0; i < guildMatchUpDeck[index][type].Length; ++i )
							{
								cSkillData data = guildMatchUpDeck[index][type][i];

								if( data == null )
									continue;

								// Slots that are filled but not in the equip state are left
								// untouched.
								if( data.IsSlotState_Equip == false )
									continue;

								DataManager dataMng = MonoSingleton<DataManager, DontDestroyable>.inst;

								// The storage entry is matched by StorageSlotId. If none matches,
								// only the deck slot is cleared.
								cSkillData find = dataMng.ListSkillStorageData.Find( delegate( cSkillData skillData )
								{
									return skillData.StorageSlotId == data.StorageSlotId;
								} );

								if( find != null )
								{
									find.UnequipEntity( Packet.DataType.eDeckType.GuildMatchUpDeck, index );
								}

								data.UnequipSlot();
							}
						}
					}

					var guildMatchUpDeckItem = MonoSingleton<DataManager, DontDestroyable>.inst.DictItemDeckData[Packet.DataType.eDeckType.GuildMatchUpDeck];

					for( int index = 0;index < guildMatchUpDeckItem.Length;++index )
					{
						// Item decks have one slot per type, from ArcaneSword to Accessories4,
						// and no inner array as skill decks do.
						foreach( eItemSlotType type in Utility.Fn.EachEnum<eItemSlotType>( eItemSlotType.ArcaneSword, eItemSlotType.Accessories4 ) )
						{
							cItemData data = guildMatchUpDeckItem[index][type];

							if( data == null )
								continue;

							if( data.IsSlotState_Equip == false )
								continue;
							
							DataManager dataMng = MonoSingleton<DataManager, DontDestroyable>.inst;

							cItemData find = dataMng.ListItemStorageData.Find( delegate( cItemData itemData )
							{
								return itemData.StorageSlotId == data.StorageSlotId;
							} );

							if( find != null )
							{
								find.UnequipEntity( Packet.DataType.eDeckType.GuildMatchUpDeck, index );
							}

							data.UnequipSlot();
						}
					}

					// After this, a serial-0 call to ApplyGuildMatchUpDeckInit first sets the flag
					// again and sends nothing until a further serial-0 call.
					MonoSingleton<DataManager, DontDestroyable>.inst.IsJoiningGuild = false;
				}
				break;
			// GUILD_MEMBER is accepted silently: no deck is touched, no popup is shown and
			// IsJoiningGuild stays set.
			case PKTGuildMatchUpDeckInitializeResult.eResultCode.GUILD_MEMBER:
				break;
			default:
				{
					// Any other result code shows a one-button popup for that code and also leaves
					// the decks and the flag as they were.
					MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton<PKTGuildMatchUpDeckInitializeResult.eResultCode>( recvPacket, recvPacket.ResultCode );
				}
				break;
			}
		}
		#endregion // Network
    }
}
