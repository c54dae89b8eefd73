using System.Collections.Generic;

public class Logger
{
		public string Text;

		public Logger (string text)
		{
				Text = text;
		}

		/// <summary>
		/// Lines are cut just before a space. With width 10, "aaaa bbbbbbbb" gives "aaaa" and "
		/// bbbbbbbb", which concatenate back to the original text. A line with no space after its
		/// start is cut at the full width.
		/// </summary>
		public string SplitLog (int lineLength)
		{
				int first = 0;
				int width = lineLength;
				List<string> lines = new List<string> ();
				while (first < Text.Length) {
						lineLength = width;
						if (first + lineLength < Text.Length) {
								while (lineLength > 0 && Text [first + lineLength] != ' ') {
										lineLength--;
								}
								if (lineLength == 0)
										lineLength = width;
						} else {
								lineLength = Text.Length - first;
						}
						lines.Add (Text.Substring (first, lineLength));
						first += lineLength;
				}
				string res = "";
				foreach (string line in lines) {
						res += line;
				}
				return res;
		}
}
