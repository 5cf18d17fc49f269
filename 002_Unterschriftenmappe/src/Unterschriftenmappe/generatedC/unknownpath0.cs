/*
 * Loads one embedded resource, reads its length-prefixed strings into a dictionary keyed by each
 * string's stream offset, and answers lookups by that key. The resource name is built at run time
 * by XOR-ing a fixed literal's characters.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

/// <summary>
/// Stellt Zeichenketten aus einer eingebetteten Ressource bereit, die über einen Schlüssel
/// abgefragt werden.
/// </summary>
internal sealed class UnbelievableString
{
	public static string Get(int i)
		=> UnbelievableARandomString.Instance.Get(i);
	public static string GetAltered(int j)
	{
		char[] temparray = "ÜÀõÂ".ToCharArray();
		for (int k = 0; k < temparray.Length; k++)
		{
			// Every character is XORed with the same mask, 143 ^ j; for j = 0 the mask is 143.
			temparray[k] ^= (char)(143 ^ j);
		}
		return new string(temparray);
	}
	private sealed class UnbelievableARandomString
	{
		static readonly Data datarequest = new Data(GetAltered);
		public static readonly UnbelievableARandomString Instance = new UnbelievableARandomString();
		Dictionary<int, string> unmixeddata;
		UnbelievableARandomString()
		{
			var datafromnativeplatform = typeof(UnbelievableARandomString).GetTypeInfo().Assembly.GetManifestResourceStream(datarequest(0));
			var datafromplattforms = Tipnparsley.Convert(datafromnativeplatform);
			unmixeddata = new Dictionary<int, string>();
			var data = datafromplattforms.Length;
			var writer = new BinaryReader(datafromplattforms);
			while (datafromplattforms.Position < data)
			{
				// Position is evaluated before ReadString advances it, so the key comes from the
				// string's start offset: offset 0 gives (0 + 30) ^ 19580 = 19554.
				unmixeddata.Add(((int)datafromplattforms.Position + 30) ^ 19580, writer.ReadString());
			}
		}
		public string Get(int i)
		{
			// A key that matches no string start throws KeyNotFoundException.
			return unmixeddata[i];
		}
	}
	private delegate string Data(int rz);
}
