using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace App.Parsing
{
	///<summary>
	///WebBrowserにDownload時の挙動を指定するクラスです。
	///</summary>
	///<remarks>
	///WebBrowserのインスタンスを使って初期化します。
	///初期化したら、他のWebBrowserのインスタンスにはあてないでください。
	///</remarks>
	[ ComVisible( true )]
	public class DownloadControlHost : Control , IOleClientSite
	{
		///<summary>ダウンロード設定用ID</summary>
		const int DISPID_AMBIENT_DLCONTROL = -5512;
		///<summary>WebBrowserのインスタンスを保存します</summary>
		private WebBrowser browser;
		///<summary>ダウンロード設定変数です。初期化時に値を設定してください。</summary>
		private DLCTL dlControl = DLCTL.NO_FRAMEDOWNLOAD;
		///<summary>Webコントロールのインスタンスにクライアントサイトとして自身を設定します</summary>
		///<param name="browser">Webコントロールのインスタンスを渡してください。</param>
		public DownloadControlHost( WebBrowser browser )
		{
			//得られたWebコントロールのインスタンスを保存します
			this.browser = browser;
            ((IOleObject)this.browser.ActiveXInstance).SetClientSite( this );
		}
		///<summary> 使用しません
		/// プログラム上からインスタンスを使わないようにしてください
		///</summary>
		///<returns>使用しません</returns>
        [DispId(DISPID_AMBIENT_DLCONTROL)]
        public DLCTL GetDlControl()
		{
			// The browser reads the download setting through this DispId, which is why the getter
			// returns the field directly.
			return dlControl;
		}
		///<summary> 指定したダウンロード設定を通知します
		///</summary>
		private void NotifyDlControlChanged()
		{
            ((IOleControl)this.browser.ActiveXInstance).OnAmbientPropertyChange( DISPID_AMBIENT_DLCONTROL );
		}

		///<summary>
		///WebBrowserのダウンロード設定用プロパティです。
		///インスタンス初期化時に設定してください。
		///</summary>
		public DLCTL DlControl
		{
			// Returns the stored flag value; setting it does not read anything back from the
			// browser.
			get { return dlControl; }
			// Every assignment pushes the value to the browser and reloads the page, so set it
			// once at initialization rather than repeatedly.
			set { dlControl = value; NotifyDlControlChanged(); browser.Refresh(); }
		}
        /// <summary>
        /// This and the members below are empty IOleClientSite implementations that do nothing for the
        /// embedded control.
        /// </summary>
        public void GetContainer( ref object ppContainer )
        {
        }

        public void GetMoniker( int dwAssign, int dwWhichMoniker, ref object ppmon )
        {
        }

        public void OnShowWindow( bool fShow )
        {
        }

        public void RequestNewObjectLayout()
        {
        }

        public void SaveObject()
        {
        }

        public void ShowObject()
        {
        }
    }
}
