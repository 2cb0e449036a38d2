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
	public class DownloadControlHost : Control , IClientSite
	{
		///<summary>ダウンロード設定用ID</summary>
		const int DOCHOSTUIFLAG_DLGetControl = -5512;
		///<summary>WebBrowserのインスタンスを保存します</summary>
		private WebBrowser browser;
		///<summary>ダウンロード設定変数です。初期化時に値を設定してください。</summary>
		private ComFlags dLControl = ComFlags.Value4096;
		///<summary>Webコントロールのインスタンスにクライアントサイトとして自身を設定します</summary>
		///<param name="sender">Webコントロールのインスタンスを渡してください。</param>
		public DownloadControlHost( WebBrowser sender )
		{
			//得られたWebコントロールのインスタンスを保存します
			this.browser = sender;
            ((IEmbeddedObject)this.browser.ActiveXInstance).SetClientSite( this );
		}
		///<summary> 使用しません
		/// プログラム上からインスタンスを使わないようにしてください
		///</summary>
		///<returns>使用しません</returns>
        [DispId(DOCHOSTUIFLAG_DLGetControl)]
        public ComFlags GetDlControl()
		{
			// The browser reads the download setting through this DispId, which is why the getter
			// returns the field directly.
			return dLControl;
		}
		///<summary> 指定したダウンロード設定を通知します
		///</summary>
		private void DisplayValue()
		{
            ((IObjectDataHost)this.browser.ActiveXInstance).SetCursor( DOCHOSTUIFLAG_DLGetControl );
		}

		///<summary>
		///WebBrowserのダウンロード設定用プロパティです。
		///インスタンス初期化時に設定してください。
		///</summary>
		public ComFlags DlControl
		{
			// Returns the stored flag value; setting it does not read anything back from the
			// browser.
			get { return dLControl; }
			// Every assignment pushes the value to the browser and reloads the page, so set it
			// once at initialization rather than repeatedly.
			set { dLControl = value; DisplayValue(); browser.Refresh(); }
		}
        /// <summary>
        /// This and the members below are empty IClientSite implementations that do nothing for the
        /// embedded control.
        /// </summary>
        public void GetContainer( ref object p )
        {
        }

        public void GetMoniker( int dwAssign, int dwWhichMoniker, ref object ppmon )
        {
        }

        public void SetWindowVisible( bool fEnable )
        {
        }

        public void RequestLayout()
        {
        }

        public void SaveState()
        {
        }

        public void ShowHost()
        {
        }
    }
}
