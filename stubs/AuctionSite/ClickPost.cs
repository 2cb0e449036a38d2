// Stands in for the auction site (with its sign-in service) and the Click Post site, for local runs and tests only.
// The Click Post pages: top, the one-label form (/packages/new, confirm, pay), the paid label with its number
// (id="pkg_no") and a link that issues the label in a new window, the label page and the my page list.
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AuctionSite
{
	public partial class AuctionSiteServer
	{
		const string ClickPostUrl = "https://clickpost.jp";

		Resp ClickPost(Req r)
		{
			if (r.Path == "/") return ClickPostTop();
			if (Me == null) return ToLogin(r);
			if (r.Path == "/packages/new") return PackageForm(r, "");
			if (r.Path == "/packages/confirm") return PackageConfirm(r);
			if (r.Path == "/packages" && r.Method == "POST") return PackageCreate(r);
			if (r.Path == "/mypage/index") return MyPage();
			Match m = Regex.Match(r.Path, @"^/packages/(\d+)$");
			if (m.Success) return PackageShow(m.Groups[1].Value);
			m = Regex.Match(r.Path, @"^/labels/label/(\d+)$");
			if (m.Success) return LabelPage(m.Groups[1].Value);
			return new Resp { Status = 404, Html = ClickPostPage("クリックポスト", "<p>お探しのページは見つかりませんでした。</p>") };
		}

		string ClickPostPage(string title, string body)
		{
			var b = new StringBuilder();
			b.Append("<!DOCTYPE html>\n<html lang=\"ja\">\n<head>\n<meta charset=\"UTF-8\">\n<title>").Append(H(title)).Append("</title>\n</head>\n<body>\n");
			b.Append("<div id=\"header\"><a href=\"" + ClickPostUrl + "/\">クリックポスト</a> ");
			User me = Me;
			if (me != null)
				b.Append(H(me.Name) + "（" + H(me.Id) + "）さん <a href=\"" + ClickPostUrl + "/mypage/index\">マイページ</a> <a href=\"" + ClickPostUrl + "/packages/new\">1件申込</a>");
			else
				b.Append("<a href=\"" + H(LoginPath + "?.src=clickpost&.done=" + Uri.EscapeDataString(ClickPostUrl + "/mypage/index")) + "\">Yahoo! JAPAN IDでログイン</a>");
			b.Append("</div>\n<div id=\"contents\">\n").Append(body).Append("\n</div>\n</body>\n</html>\n");
			return b.ToString();
		}

		Resp ClickPostTop()
		{
			var b = new StringBuilder("<h1>クリックポスト</h1>\n<p>自宅で簡単に運賃支払手続きとあて名ラベル作成ができるサービスです。</p>\n");
			b.Append("<ul>\n<li><a href=\"" + ClickPostUrl + "/packages/new\">1件申込</a></li>\n<li><a href=\"" + ClickPostUrl + "/mypage/index\">マイページ</a></li>\n</ul>\n");
			return new Resp { Html = ClickPostPage("クリックポスト", b.ToString()) };
		}

		/// <summary>The one-label form: fields package_zip, package_receiver_address, package_receiver_name, package_print_title.</summary>
		Resp PackageForm(Req r, string error)
		{
			User me = Me;
			var b = new StringBuilder("<h1>1件申込</h1>\n").Append(error);
			b.Append("<p>ご依頼主：" + H(me.Name) + " 〒" + H(me.Zip) + " " + H(me.Address) + "</p>\n");
			b.Append("<form id=\"new_package\" action=\"" + ClickPostUrl + "/packages/confirm\" method=\"post\">\n");
			b.Append("<p><label for=\"package_zip\">お届け先郵便番号</label> <input type=\"text\" id=\"package_zip\" name=\"package[zip]\" value=\"" + H(r["package[zip]"]) + "\"></p>\n");
			b.Append("<p><label for=\"package_receiver_address\">お届け先住所</label> <input type=\"text\" id=\"package_receiver_address\" name=\"package[receiver_address]\" size=\"60\" value=\"" + H(r["package[receiver_address]"]) + "\"></p>\n");
			b.Append("<p><label for=\"package_receiver_name\">お届け先氏名</label> <input type=\"text\" id=\"package_receiver_name\" name=\"package[receiver_name]\" value=\"" + H(r["package[receiver_name]"]) + "\"> 様</p>\n");
			b.Append("<p><label for=\"package_print_title\">内容品</label> <input type=\"text\" id=\"package_print_title\" name=\"package[print_title]\" value=\"" + H(r["package[print_title]"]) + "\"></p>\n");
			b.Append("<p><input type=\"submit\" name=\"commit\" value=\"確認画面へ\"></p>\n</form>\n");
			return new Resp { Html = ClickPostPage("1件申込 - クリックポスト", b.ToString()) };
		}

		Resp PackageConfirm(Req r)
		{
			string zip = r["package[zip]"].Trim(), address = r["package[receiver_address]"].Trim(), name = r["package[receiver_name]"].Trim(), title = r["package[print_title]"].Trim();
			string error = "";
			if (!Regex.IsMatch(zip, @"^\d{3}-?\d{4}$")) error += "<li>郵便番号を正しく入力してください。</li>";
			if (address == "") error += "<li>お届け先住所を入力してください。</li>";
			if (name == "") error += "<li>お届け先氏名を入力してください。</li>";
			if (title == "") error += "<li>内容品を入力してください。</li>";
			if (error != "") return PackageForm(r, "<ul class=\"error\">" + error + "</ul>\n");
			var b = new StringBuilder("<h1>申込内容の確認</h1>\n");
			b.Append("<p>お届け先：〒" + H(zip) + " " + H(address) + "<br>" + H(name) + " 様<br>内容品：" + H(title) + "<br>運賃：185円</p>\n");
			b.Append("<form action=\"" + ClickPostUrl + "/packages\" method=\"post\">\n");
			b.Append(Hidden("package[zip]", zip) + Hidden("package[receiver_address]", address) + Hidden("package[receiver_name]", name) + Hidden("package[print_title]", title));
			b.Append("<p><input type=\"submit\" value=\"支払手続（確定）\"></p>\n</form>\n");
			return new Resp { Html = ClickPostPage("申込内容の確認 - クリックポスト", b.ToString()) };
		}

		Resp PackageCreate(Req r)
		{
			string zip = r["package[zip]"], address = r["package[receiver_address]"], name = r["package[receiver_name]"], title = r["package[print_title]"];
			if (!Regex.IsMatch(zip, @"^\d{3}-?\d{4}$") || address == "" || name == "" || title == "") return PackageForm(r, "<ul class=\"error\"><li>入力内容を確認してください。</li></ul>\n");
			// Paying is only this post: the label is stored and the paid page is shown with no
			// payment step, whereas the real Click Post takes payment before giving a number.
			// Numbers here count up from a fixed start by how many labels are already stored.
			var package = new Package {
				Number = (401234560001L + Data.Packages.Count).ToString(), Owner = Me.Id, Date = Now,
				Zip = zip, Address = address, Name = name, Title = title
			};
			Data.Packages.Add(package);
			return Redirect(ClickPostUrl + "/packages/" + package.Number);
		}

		Package FindPackage(string number) => Data.Packages.FirstOrDefault(p => p.Number == number && Same(p.Owner, Me.Id));

		/// <summary>A paid label: its number in id="pkg_no"; the issue link opens the label in a new window (target=_blank).</summary>
		Resp PackageShow(string number)
		{
			Package p = FindPackage(number);
			if (p == null) return new Resp { Status = 404, Html = ClickPostPage("クリックポスト", "<p>お探しのページは見つかりませんでした。</p>") };
			var b = new StringBuilder("<h1>お支払いが完了しました</h1>\n");
			b.Append("<p>お問い合わせ番号：<input type=\"text\" id=\"pkg_no\" value=\"" + p.Number + "\" readonly></p>\n");
			b.Append("<p>お届け先：〒" + H(p.Zip) + " " + H(p.Address) + "<br>" + H(p.Name) + " 様<br>内容品：" + H(p.Title) + "</p>\n");
			b.Append("<p><a id=\"print_label\" href=\"" + ClickPostUrl + "/labels/label/" + p.Number + "\" target=\"_blank\">送り状を発行する</a></p>\n");
			return new Resp { Html = ClickPostPage("お支払い完了 - クリックポスト", b.ToString()) };
		}

		Resp LabelPage(string number)
		{
			Package p = FindPackage(number);
			if (p == null) return new Resp { Status = 404, Html = ClickPostPage("クリックポスト", "<p>お探しのページは見つかりませんでした。</p>") };
			p.Printed = true;
			User me = Me;
			var b = new StringBuilder("<div class=\"label\">\n<p class=\"label_no\">お問い合わせ番号 <span id=\"label_no\">" + p.Number + "</span></p>\n");
			b.Append("<p class=\"to\">〒" + H(p.Zip) + "<br>" + H(p.Address) + "<br>" + H(p.Name) + " 様</p>\n");
			b.Append("<p class=\"title\">内容品：" + H(p.Title) + "</p>\n");
			b.Append("<p class=\"from\">ご依頼主：〒" + H(me.Zip) + " " + H(me.Address) + " " + H(me.Name) + "</p>\n</div>\n");
			return new Resp { Html = ClickPostPage("ラベル " + p.Number + " - クリックポスト", b.ToString()) };
		}

		Resp MyPage()
		{
			var b = new StringBuilder("<h1>マイページ</h1>\n<table class=\"packages\">\n<tr><th>お問い合わせ番号</th><th>お届け先</th><th>内容品</th><th>申込日時</th><th>印字</th></tr>\n");
			foreach (Package p in Data.Packages.Where(p => Same(p.Owner, Me.Id)).Reverse())
				b.Append("<tr><td><a href=\"" + ClickPostUrl + "/packages/" + p.Number + "\">" + p.Number + "</a></td><td>" + H(p.Name) + " 様 〒" + H(p.Zip) + " " + H(p.Address)
					+ "</td><td>" + H(p.Title) + "</td><td>" + p.Date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture) + "</td><td>" + (p.Printed ? "印字済み" : "未印字") + "</td></tr>\n");
			b.Append("</table>\n<p><a href=\"" + ClickPostUrl + "/packages/new\">1件申込</a></p>\n");
			return new Resp { Html = ClickPostPage("マイページ - クリックポスト", b.ToString()) };
		}
	}
}
