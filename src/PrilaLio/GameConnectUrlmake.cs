// Query string builder for the web-view pages (user id, term id, then the added parameters).
using System;
using System.Collections.Generic;

namespace PrilaLio
{
	public class GameConnectUrlmake
	{
		private List<KeyValuePair<string, string>> m_param = new List<KeyValuePair<string, string>>();

		public void setParame(string key, string val)
		{
			m_param.Add(new KeyValuePair<string, string>(key, val));
		}

		/// baseUrl + "?user_id=..&term_id=..&key=val..." (baseUrl が空なら "?" から始まる)
		public string makeURI(string baseUrl, int userId, string termId)
		{
			string url = baseUrl + "?user_id=" + userId + "&term_id=" + Uri.EscapeDataString(termId ?? string.Empty);
			foreach (KeyValuePair<string, string> p in m_param) {
				url += "&" + p.Key + "=" + Uri.EscapeDataString(p.Value ?? string.Empty);
			}
			return url;
		}
	}
}
