// Stand-in for the Lantevan.Transport gift-code client (not the client): its server is not here,
// so the codes and their gifts come from a table that the host fills.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Lantevan.Transport
{
	public class Gift
	{
		public int type;
		public int count;
	}

	public class GiftRemote
	{
		internal string package, user, code;

		public static GiftRemote Create(string package, string user, string code)
		{
			return new GiftRemote { package = package, user = user, code = code };
		}
	}

	public static class AdsTransport
	{
		/// <summary>The gift server's codes, filled by the host.</summary>
		public static readonly Dictionary<string, Gift> codes = new Dictionary<string, Gift>();

		/// <summary>The answer to the last request: that code's gift, or null.</summary>
		public static Gift gift;

		public static IEnumerator StartGetGift(GiftRemote remote)
		{
			Console.WriteLine("gift: " + remote.package + " asks for " + remote.code);
			codes.TryGetValue(remote.code, out gift);
			yield break;
		}
	}
}
