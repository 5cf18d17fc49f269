/*
 * Detects a "BIC" label followed by one of a fixed set of bank-code prefixes.
 */
using System.Text.RegularExpressions;

namespace UMappe.Helpers
{
	public static class BankCodes
	{
		/// <summary>
		/// Unanchored, so "BIC: GENODEF1" also matches inside longer text.
		/// </summary>
		private static readonly Regex SparkassenCodes = new Regex(@"BIC\.?:?\s?(|[xX]{2,3})(BIAMDE\w\w|BICKDE\w\w|BRLADE\w\w|BYLADE\w\w|DRESDE\w\w|GENODE\w\w|HAMBDE\w\w|HASPDE\w\w|HELADE\w\w|MANGDE\w\w|MARKDE\w\w|PBNKDE\w\w|SOLADE\w\w|SYKADE\w\w)", RegexOptions.Compiled);

		public static bool IsSparkassenBankCode(string code)
		{
			return SparkassenCodes.IsMatch(code);
		}
	}
}
