/*
 * Pins the Japanese-text helpers and the stored window settings to exact expected results. Each
 * text fact passes a fixed string or byte array to a static JapaneseText method and compares the
 * output character for character. The settings fact writes through the shared Default instance,
 * saves, then reads the values back through a freshly created instance.
 */
using System.Drawing;
using System.Linq;
using System.Text;
using Formatting;
using Xunit;

namespace AuctionCsvExport.Tests
{
	public class JapaneseTextTests
	{
		[Fact]
		public void ToFullWidthWidensAsciiSpaceQuoteAndHalfWidthKanaWithoutShortening()
		{
			// Each half-width voiced kana such as ｶﾞ is two characters, and the expected result
			// keeps it as two: the full-width kana plus the combining voiced mark U+3099. That is
			// why the length does not change.
			string input = "Ab 1\"-ｶﾞｲﾄﾞ山田";
			string wide = JapaneseText.ToFullWidth(input);
			Assert.Equal("Ａｂ\u3000１＂－カ\u3099イト\u3099山田", wide);
			Assert.Equal(input.Length, wide.Length);
		}

		[Fact]
		public void NormalizeDigitsAndPhoneNumbersGiveAsciiDigitsAndHyphens()
		{
			// Leading ASCII spaces and trailing ideographic spaces are trimmed, and full-width
			// digits become ASCII.
			Assert.Equal("1234567", JapaneseText.NormalizeDigits(" １２３４５６７\u3000"));
			// The long-vowel mark between digits is read as a hyphen.
			Assert.Equal("123-4567", JapaneseText.NormalizeDigits("１２３ー４５６７"));
			// The full-width hyphen and the Unicode hyphen both become ASCII '-', and the trailing
			// space is dropped.
			Assert.Equal("03-1234-5678", JapaneseText.FormatPhoneNumber("０３－１２３４‐５６７８ "));
		}

		[Fact]
		public void NormalizeAddressWidensKanaAndUnifiesHyphensOnlyBetweenDigits()
		{
			// Hyphen variants between digits become '-' and the outer spaces go. Half-width kana
			// are widened with the voiced mark joined to the letter (ﾒｿﾞ gives メゾ), unlike
			// ToFullWidth, which keeps it separate.
			Assert.Equal("東京都港区1-2-3 メゾンヒルズ", JapaneseText.NormalizeAddress(" 東京都港区１－２ー３ ﾒｿﾞﾝﾋﾙｽﾞ "));
			// The long-vowel mark after katakana is kept, because it does not stand between
			// digits.
			Assert.Equal("コーポ101", JapaneseText.NormalizeAddress("コーポ101"));
		}

		[Fact]
		public void DecodeBytesReadsBomUtf8AndShiftJis()
		{
			// A UTF-8 preamble is kept as U+FEFF at the start of the result, not stripped; the
			// UTF-16 case below does the same.
			Assert.Equal("\uFEFFお世話になります", JapaneseText.DecodeBytes(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes("お世話になります")).ToArray()));
			Assert.Equal("お世話になります", JapaneseText.DecodeBytes(Encoding.UTF8.GetBytes("お世話になります")));
			// Shift_JIS bytes without any preamble are decoded correctly as well.
			Assert.Equal("お世話になります", JapaneseText.DecodeBytes(Encoding.GetEncoding(932).GetBytes("お世話になります")));
			Assert.Equal("\uFEFFはい", JapaneseText.DecodeBytes(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes("はい")).ToArray()));
		}

		[Fact]
		public void GetCharKindGroupsRunsOfTheSameKind()
		{
			Assert.Equal(CharKind.Hiragana, JapaneseText.GetCharKind('あ'));
			Assert.Equal(CharKind.Katakana, JapaneseText.GetCharKind('ー'));
			Assert.Equal(CharKind.Kanji, JapaneseText.GetCharKind('々'));
			// Digits share a kind with '-', and ASCII letters share one with '@', so a run such as
			// 1-2-3 stays together. Full-width digits are a different kind.
			Assert.Equal(JapaneseText.GetCharKind('1'), JapaneseText.GetCharKind('-'));
			Assert.Equal(JapaneseText.GetCharKind('a'), JapaneseText.GetCharKind('@'));
			Assert.NotEqual(JapaneseText.GetCharKind('1'), JapaneseText.GetCharKind('１'));
			// A space and '。' give None, while a line break gives the separate 未定義 value.
			Assert.Equal(CharKind.None, JapaneseText.GetCharKind(' '));
			Assert.Equal(CharKind.未定義, JapaneseText.GetCharKind('\n'));
			Assert.Equal(CharKind.None, JapaneseText.GetCharKind('。'));
		}
	}

	public class AppSettings2Tests
	{
		[Fact]
		public void SavedValuesComeBackInANewRead()
		{
			var settings = Properties.AppSettings2.Default;
			var bounds = new Rectangle(10, 20, 640, 480);
			settings.MainFormSize = bounds;
			settings.CurrentGridColumnsSize = "40,120,80";
			settings.SearchItemPanelSize = 210;
			settings.Save();

			var reread = new Properties.AppSettings2();
			Assert.Equal(bounds, reread.MainFormSize);
			Assert.Equal("40,120,80", reread.CurrentGridColumnsSize);
			Assert.Equal(210, reread.SearchItemPanelSize);
			// AppSettings.UserSettings.Default has to be the very same object as
			// AppSettings2.Default, not an equal copy.
			Assert.Same(Properties.AppSettings2.Default, AppSettings.UserSettings.Default);
		}
	}
}
