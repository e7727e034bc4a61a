/*
 * Client-side mail model. cMailData.SetUp fills the common fields from a server MailData packet
 * and looks up the mail's table rows. SetMailMessageData is called separately when message data is
 * available; it picks one mail kind by the message's index range and wraps title and text in the
 * matching holder class. Friend mail is detected from the sender block of MailData instead. The
 * Get methods return whichever holder exists or null, so callers check the Is flags or the result
 * before use.
 */
using System;
using JsonFx.Json;
using Packet.Data;
using UnityEngine;

using DORTATIA;

namespace DORTATIA
{
	/// <summary>
	/// Title and message text for mails whose message index is 70000000 or above, as chosen by
	/// cMailData.SetMailMessageData.
	/// </summary>
	[Serializable]
	public class cMailCustomData
	{
		#region member Field

		#region serialized
		private string _mailTitle;
		private string _mailMessage;
		#endregion serialized

		#endregion member Field


		#region Properity/Controller

		public string MailTitle
		{
			get{ return _mailTitle; }
			private set{}
		}

		public string MailMessage
		{
			get{ return _mailMessage; }
			private set{}
		}
		#endregion Properity/Controller

		#region Splitter

		public void SetUp( Packet.Data.MailMessageData mailMessageData_ )
		{
			if( mailMessageData_ == null ) {
				// 세팅하려는 메일 메세지 데이터가 없습니다. Mail Custom Data 초기화 실패
				return;
			}

			_mailTitle = mailMessageData_.MailTitle;
			_mailMessage = mailMessageData_.MailMessage;
		}
		#endregion Splitter


	}

	/// <summary>
	/// Title and message text for mails whose message index is at least 50000000 and below
	/// 70000000.
	/// </summary>
	[Serializable]
	public class cMailShopPacakgeData
	{
		#region member Field
		#region serialized
		private string _mailTitle;
		private string _mailMessage;
		#endregion serialized
		#endregion member Field

		#region Properity/Controller
		public string MailTitle
		{
			get{ return _mailTitle; }
			private set{}
		}

		public string MailMessage
		{
			get{ return _mailMessage; }
			private set{}
		}
		#endregion Properity/Controller

		#region Splitter
		public void SetUp( Packet.Data.MailMessageData mailMessageData_ )
		{
			if( mailMessageData_ == null ) {
				// 세팅하려는 메일 메세지 데이터가 없습니다. Mail ShopPackage Data 초기화 실패
				return;
			}

			_mailTitle = mailMessageData_.MailTitle;
			_mailMessage = mailMessageData_.MailMessage;
		}
		#endregion Splitter
	}


	/// <summary>
	/// Sender details kept for mails whose sender block carries a non-empty nickname.
	/// </summary>
	[Serializable]
	public class cMailFriendData
	{
		#region member Field
		#region serialized
		private string _friendNickName;
		private int _friendCostumeIdx;
		private Packet.DataType.eCharacterGrade _friendCharGrade;
		#endregion serialized
		#endregion member Field

		#region Properity/Controller
		public string FriendNickName
		{
			get{ return _friendNickName; }
			private set{}
		}

		public int FriendCostumeIdx
		{
			get{ return _friendCostumeIdx; }
			private set{}
		}

		public Packet.DataType.eCharacterGrade CharGrade
		{
			get{ return _friendCharGrade; }
			private set{}
		}
		#endregion Properity/Controller

		#region Splitter
		public void SetUp( Packet.Data.MailSender mailSender_ )
		{
			if( mailSender_ == null ) {
				// 세팅하려는 메일 보낸사람 데이터가 없습니다. Mail Friend Data 초기화 실패
				return;
			}

			_friendNickName = mailSender_.NickName;
			_friendCostumeIdx = mailSender_.CostumeIndex;
			_friendCharGrade = mailSender_.CharacterGrade;
		}
		#endregion Splitter		
	}

	/// <summary>
	/// Title and message text for mails whose message index is at least 10000000 and below
	/// 40000000.
	/// </summary>
	[Serializable]
	public class cMailGlobalData
	{
		#region member Field
		#region serialized
		private string _mailTitle;
		private string _mailMessage;
		#endregion serialized
		#endregion member Field


		#region Properity/Controller

		public string MailTitle
		{
			get{ return _mailTitle; }
			private set{}
		}

		public string MailMessage
		{
			get{ return _mailMessage; }
			private set{}
		}
		#endregion Properity/Controller

		#region Splitter
		public void SetUp( Packet.Data.MailMessageData mailMessageData_ )
		{
			if( mailMessageData_ == null ) {
				// 세팅하려는 메일 메세지 데이터가 없습니다. Mail Global Data 초기화 실패
				return;
			}

			_mailTitle = mailMessageData_.MailTitle;
			_mailMessage = mailMessageData_.MailMessage;
		}
		#endregion Splitter
	}

	[Serializable]
	public class cMailData
	{
		#region member Field

		#region serialized
		private long _mailSN;
		private int _mailIdx;
        /// <summary>
        /// Copied from the packet's reward block, which SetUp requires to be present.
        /// </summary>
        private int _rewardValue;
        private Packet.DataType.eRewardType _rewardType;
		private DateTime _expirationDateTime;

		private MailInfoData _mailInfoData;
		private Txt_MailInfoData _mailTxtInfoData;

		/// <summary>
		/// Each Is flag pairs with the holder below it: the flag is set true exactly when that
		/// holder is created.
		/// </summary>
		private bool _isFriendMail;
		private cMailFriendData _mailFriendData;
		
		private bool _isGlobalMail;
		private cMailGlobalData _mailGlobalData;

		private bool _isShopPackageMail;
		private cMailShopPacakgeData _mailShopPackageData;

		private bool _isCustomMail;
		private cMailCustomData _mailCustomData;

        private bool _isEventMail;
        private cMailEventData _mailEventData;
		#endregion serialized

		#endregion member Field


		#region Properity/Controller
		public long MailSN
		{
			get{ return _mailSN; }
			private set{}
		}

		public int MailIndex
		{
			get{ return _mailIdx; }
			private set{}
		}

        public int RewardValue
        {
            get{ return _rewardValue; }
            private set{}
        }

        public Packet.DataType.eRewardType RewardType
        {
            get{ return _rewardType; }
            private set{}
        }

		public DateTime ExpirationDateTime
		{
			get{ return _expirationDateTime; }
			private set{}
		}

		public MailInfoData MailInfoData
		{
			get{ return _mailInfoData; }
			private set{}
		}

		public Txt_MailInfoData MailTxtInfoData
		{
			get{ return _mailTxtInfoData; }
			private set{}
		}

		public bool IsFriendMail
		{
			get{ return _isFriendMail; }
			private set{}
		}

		public bool IsGlobalMail
		{
			get{ return _isGlobalMail; }
			private set{}
		}

		public bool IsShopPackageMail
		{
			get{ return _isShopPackageMail; }
			private set{}
		}

		public bool IsCustomMail
		{
			get{ return _isCustomMail; }
			private set{}
		}

        public bool IsEventMail
        {
            get { return _isEventMail; }
            private set {}
        }
		#endregion Properity/Controller

		#region Splitter

		// 여기에는 Server의 MailMessage 에 대한 Data가 아직 반영이 안된 상태(Client에서는 MailMessage 정보가 필요 없다고 생각중임)

		// 최초 메일 정보를 Set하는 함수
		public void SetUp( Packet.Data.MailData mailData_ )
		{
			// The packet and its reward block must both be present; otherwise nothing is set, not
			// even MailSN.
			if( mailData_ == null ) {
				// 세팅하려는 메일 Data가 없습니다. Mail Data 초기화 실패
				return;
			}

			if( mailData_.RewardData == null )
			{
				// 세팅하려는 메일의 보상 Data가 없습니다. Mail Data 초기화 실패
				return;
			}

			_mailSN = mailData_.MailSN;
			_mailIdx = mailData_.MailIndex;
			_rewardValue= mailData_.RewardData.Value;
			_rewardType= mailData_.RewardData.RewardType;
			_expirationDateTime = mailData_.ExpirationDateTime;

			// Both table rows are keyed by the mail index from the packet.
			_mailInfoData = TableManager.inst.GetMailInfoData( mailData_.MailIndex );
			_mailTxtInfoData = TableManager.inst.GetTxtMailInfoData( mailData_.MailIndex );

			// A sender with a null or empty nickname does not make this a friend mail, and no
			// friend holder is created.
			if( mailData_.Sender != null && !string.IsNullOrEmpty( mailData_.Sender.NickName ) )
			{
				_isFriendMail = true;

				_mailFriendData = new cMailFriendData();
				_mailFriendData.SetUp( mailData_.Sender );
			}
		}

		// 메일 Title 정보를 Set하는 함수 ( Server MailMessageData )
		// 주의사항 처럼 보이나, Server로부터 갱신되는 리스트는 MailMessageData가 따라오질 않기 때문에 이 함수가 무조건 호출됨을 보장할 수 없음
		// 이 함수 없이는 Mail Title, MailMessage 정보를 확인할 수 없음
		public void SetMailMessageData( Packet.Data.MailMessageData mailMessageData_ )
		{
			// Thresholds are checked from highest down, so each index matches at most one kind. An
			// index of 45000000 fails the 70000000 and 50000000 tests and becomes event mail. An
			// index below 10000000 sets no kind and leaves every holder null. Flags are only ever
			// set true here, never cleared.
			if( mailMessageData_.MailIndex >= 70000000 )
			{
				_isCustomMail = true;

				_mailCustomData = new cMailCustomData();
				_mailCustomData.SetUp( mailMessageData_ );
			}
			else if( mailMessageData_.MailIndex >= 50000000 )
			{
				_isShopPackageMail = true;

				_mailShopPackageData = new cMailShopPacakgeData();
				_mailShopPackageData.SetUp( mailMessageData_ );
			}
			else if( mailMessageData_.MailIndex >= 40000000 )
			{
                _isEventMail = true;

                _mailEventData = new cMailEventData();
                _mailEventData.SetUp( mailMessageData_ );
			}
			else if( mailMessageData_.MailIndex >= 10000000 )
			{
				_isGlobalMail = true;

				_mailGlobalData = new cMailGlobalData();
				_mailGlobalData.SetUp( mailMessageData_ );
			}
		}

		// 메일 보낸 친구 정보 반환
		public cMailFriendData GetMailFriendData()
		{
			// Stays null until SetUp has seen a sender with a nickname.
			if( _mailFriendData == null )
				return null;

			return _mailFriendData;
		}

        /// <summary>
        /// This getter and the ones below return null until SetMailMessageData has matched their
        /// index range.
        /// </summary>
        public cMailGlobalData GetMailGlobalData()
        {
            if( _mailGlobalData == null )
                return null;

            return _mailGlobalData;
        }

		public cMailShopPacakgeData GetMailShopPackageData()
		{
			if( _mailShopPackageData == null )
				return null;

			return _mailShopPackageData;
		}

		public cMailCustomData GetMailCustomData()
		{
			if( _mailCustomData == null )
				return null;

			return _mailCustomData;
		}

		public cMailEventData GetMailEventData()
		{
			if( _mailEventData == null )
				return null;

			return _mailEventData;
		}
		#endregion Splitter
	}
}
