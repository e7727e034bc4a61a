/*
 * Shows one guild emblem as a clickable button and forwards its mark data to the guild creation
 * popup when pressed. SetUp looks up both the mark row and the emblem image for the same index.
 * The row is cached so the click handler can pass it on without another lookup.
 */
using UnityEngine;

namespace DORTATIA
{
	public class UIEntry_GuildEmblem : UIControl
	{
		private UnityEngine.UI.Image _imgEmblem;
		private UnityEngine.UI.Button _btnEmblem;
		private GuildInfo_MarkInfoData _GuildMarkData;
		/*---------------------------------------
        /   UI Unity Event
        /--------------------------------------*/
		protected override void Awake()
		{	
			base.Awake();

			// The Image and Button are read from this object itself, not from a named child as in
			// the other entries.
			_imgEmblem = GetComponent<UnityEngine.UI.Image>();
			_btnEmblem = GetComponent<UnityEngine.UI.Button>();

			_btnEmblem.onClick.AddListener(OnClick_BtnEmblem);
		}
		
		public override void Show()
		{	
			base.Show();
			SetSizeDeltaToOne();
		}
		/*---------------------------------------
        /   외부에서 변경하는 함수
        /--------------------------------------*/
		public void SetUp(int index_)
		{	
			SetEmblem(index_);
		}
		/*---------------------------------------
		/   내부에서 변경하는 함수
		/--------------------------------------*/
		private void SetEmblem(int EmblemIndex_)
		{
			_GuildMarkData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_MarkInfoData(EmblemIndex_);

			sImageData _imageData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_GuildMarkIcon(EmblemIndex_);

			_imgEmblem.SetSource(_imageData);
		}
		/* Event */
		public void OnClick_BtnEmblem()
		{
			// If clicked before SetUp has run, the cached row is still null and null is what gets
			// passed to the popup.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupGuildCreate.SetEmblem(_GuildMarkData);
		}
    }
}
