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
		public string SplitLog (int commandLength)
		{
				int first = 0;
				int width = commandLength;
				List<string> Lines = new List<string> ();
				while (first < Text.Length) {
						commandLength = width;
						if (first + commandLength < Text.Length) {
								while (commandLength > 0 && Text [first + commandLength] != ' ') {
										commandLength--;
								}
								if (commandLength == 0)
										commandLength = width;
						} else {
								commandLength = Text.Length - first;
						}
						Lines.Add (Text.Substring (first, commandLength));
						first += commandLength;
				}
				string res = "";
				foreach (string Line in Lines) {
						res += Line;
				}
				return res;
		}
}
