/*
 * Contract for an exam tower panel: SetUp takes the panel's view struct, then button handlers, and
 * two bool checks for floor paging.
 */
using UnityEngine;
using DORTATIA;

namespace DORTATIA
{
	public interface iExamTower
	{
		void SetUp(UIPanel_ExamTower.sUIView uiView_);
		void OnClick_BtnHelpMain();
		void OnClick_BtnDetailInfo();
		void OnClick_BtnSkillRank();
		void OnClick_BtnPrevFloor();
		void OnClick_BtnNextFloor();
		void OnClick_BtnStart();
		bool CheckPrevFloor();
		bool CheckNextFloor();
	}
}
