// Stand-in for the game servers' sign-in answers: the update check's other answers (maintenance,
// forced update), the portal's notice page, and an account's drop-out, which its next login answers
// with TERMINATE_MEMBERSHIP until the drop-out is withdrawn (PKTWithdrawSecession).
using System;
using System.Collections.Generic;

using Packet;

namespace GameServer
{
	public partial class GameService
	{
		/// <summary>
		/// The update check's Code (0 normal, 1 maintenance, 2 forced update) and Msg.
		/// </summary>
		public int UpdateCode { get; set; }
		public string UpdateMessage { get; set; } = string.Empty;

		/// <summary>
		/// The portal's notice page (Service/KR.aspx) as JSON; null serves the Portal file.
		/// </summary>
		public string NoticePage { get; set; }

		/// <summary>When each account that dropped out did so, by AccountSN.</summary>
		private readonly Dictionary<long, DateTime> _dropOuts = new Dictionary<long, DateTime>();

		partial void RegisterSignIn()
		{
			_areaAnswers[ePacketId.PKTGameDropOut] = (request, result, account) =>
			{
				if (account != null)
				{
					_dropOuts[account.AccountSN] = DateTime.Now;
				}
			};
			_areaAnswers[ePacketId.PKTWithdrawSecession] = (request, result, account) =>
			{
				if (account != null)
				{
					_dropOuts.Remove(account.AccountSN);
				}
			};
		}

		/// <summary>
		/// The login of an account that dropped out: TERMINATE_MEMBERSHIP, with the drop-out time.
		/// </summary>
		private void AnswerDropOut(Account account, PKTGameLoginResult reply)
		{
			DateTime dropOut;
			if (_dropOuts.TryGetValue(account.AccountSN, out dropOut))
			{
				reply.ResultCode = PKTGameLoginResult.eResultCode.TERMINATE_MEMBERSHIP;
				reply.DropOutDateTime = dropOut;
			}
		}
	}
}
