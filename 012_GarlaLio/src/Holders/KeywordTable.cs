/*
 * Holds fixed word lists and a name-to-character table, each filled once in the static constructor
 * from strings read out of a packed pool by index, with characters and flags read as 32-bit
 * integers from embedded data at fixed offsets. The public predicates only test membership: three
 * compare the word exactly, while the modifier and statement checks lower-case it first.
 * IsKeywordInContext routes a word by its length and one of its characters to a single context
 * list, then tests the given context against that list, in some branches also requiring the
 * context to be a type word. HasEscape and GetEscape read the escape table and fall back to stored
 * values for unknown names.
 */
using System.Collections;

namespace Holders
{
	internal class KeywordTable
	{
		/// <summary>
		/// Every word list holds strings read from the pool and is only assigned during the static
		/// constructor.
		/// </summary>
		private static ArrayList reservedWords;
		private static ArrayList typeWords;
		private static ArrayList literalWords;
		private static ArrayList modifierWords;
		private static ArrayList statementWords;
		/// <summary>
		/// Numbered context lists, each chosen by exactly one branch of IsKeywordInContext.
		/// </summary>
		private static ArrayList contextWords1;
		private static ArrayList contextWords2;
		private static ArrayList contextWords3;
		private static ArrayList contextWords4;
		private static ArrayList contextWords5;
		private static ArrayList contextWords6;
		private static ArrayList contextWords7;
		private static ArrayList contextWords8;
		private static ArrayList contextWords9;
		private static ArrayList contextWords10;
		/// <summary>
		/// Maps pooled names to single characters boxed as objects; filled by InitEscapes.
		/// </summary>
		private static Hashtable escapes;

		/// <summary>
		/// Runs once before any member is used, so every list and the escape table exist before a
		/// predicate is called; IsTypeWordIn also relies on typeWords being filled here.
		/// </summary>
		static KeywordTable()
		{
			InitReservedWords();
			InitTypeWords();
			InitLiteralWords();
			InitModifierWords();
			InitStatementWords();
			InitContextWords();
			InitEscapes();
		}

		internal static bool IsModifierWord(string word)
		{
			// Only the word is lower-cased, so an entry matches only if its pooled text is itself
			// lower-case.
			return ArrayListContains.Contains(modifierWords, LowerCase.ToLower(word));
		}

		internal static bool IsTypeWord(string word)
		{
			// Exact, case-sensitive match with no lower-casing, unlike the modifier and statement
			// checks.
			return ArrayListContains.Contains(typeWords, word);
		}

		internal static bool IsReservedWord(string word)
		{
			return ArrayListContains.Contains(reservedWords, word);
		}

		internal static bool IsLiteralWord(string word)
		{
			return ArrayListContains.Contains(literalWords, word);
		}

		internal static bool IsStatementWord(string word)
		{
			return ArrayListContains.Contains(statementWords, LowerCase.ToLower(word));
		}

		internal static bool IsKeywordInContext(string word, string context)
		{
			// A null word skips all routing and returns the final stored flag.
			if (word != null)
			{
				int length = StringLength.Get(word);
				char c;
				// Routes on length relative to a stored base: with base n, length n goes to case
				// 0, n+1 to case 1, n+4 to case 4, n+2 and n+3 reach no list, and any other
				// length, including ones below n, goes to default.
				switch (length - EmbeddedData.ReadInt32(6892))
				{
					case 0:
						// Case 0 checks a single word and then requires the context to be a type
						// word.
						if (IsWord(word, 16308))
						{
							return IsTypeWord(context);
						}
						break;
					case 1:
						// Several words share this length, so one character at a stored position
						// splits the branch; a character above the first stored threshold is then
						// compared with three more stored values.
						c = TextCharAt.GetChar(word, EmbeddedData.ReadInt32(6900));
						if (c <= (uint)EmbeddedData.ReadInt32(6904))
						{
							if (c == EmbeddedData.ReadInt32(6908))
							{
								// Two pooled words share this character, and each maps to its own
								// context list.
								if (IsWord(word, 16278))
								{
									return IsTypeWordIn(contextWords2, context, 6948);
								}
								if (IsWord(word, 16283))
								{
									return ArrayListContains.Contains(contextWords6, context);
								}
							}
							else if (c == EmbeddedData.ReadInt32(6912))
							{
								if (IsWord(word, 16303))
								{
									return ArrayListContains.Contains(contextWords9, context);
								}
							}
						}
						else if (c == EmbeddedData.ReadInt32(6916))
						{
							if (IsWord(word, 16293))
							{
								return ArrayListContains.Contains(contextWords4, context);
							}
						}
						else if (c == EmbeddedData.ReadInt32(6920))
						{
							if (IsWord(word, 16298))
							{
								return ArrayListContains.Contains(contextWords10, context);
							}
						}
						else if (c == EmbeddedData.ReadInt32(6924))
						{
							if (IsWord(word, 16288))
							{
								return IsTypeWordIn(contextWords3, context, 6952);
							}
						}
						break;
					case 2:
					case 3:
						break;
					case 4:
						// Case 4 likewise uses one character at a stored position to pick among
						// three words, each with its own list.
						c = TextCharAt.GetChar(word, EmbeddedData.ReadInt32(6928));
						if (c == EmbeddedData.ReadInt32(6932))
						{
							if (IsWord(word, 16311))
							{
								return ArrayListContains.Contains(contextWords5, context);
							}
						}
						else if (c == EmbeddedData.ReadInt32(6936))
						{
							if (IsWord(word, 16322))
							{
								return ArrayListContains.Contains(contextWords7, context);
							}
						}
						else if (c == EmbeddedData.ReadInt32(6940))
						{
							if (IsWord(word, 16333))
							{
								return ArrayListContains.Contains(contextWords8, context);
							}
						}
						break;
					default:
						// Default also needs the length to equal a second stored value, so most
						// other lengths fall straight through.
						if (length == EmbeddedData.ReadInt32(6896) && IsWord(word, 16261))
						{
							return IsTypeWordIn(contextWords1, context, 6944);
						}
						break;
				}
			}
			// Every path that matches no word ends here, including a chosen branch whose text did
			// not match.
			return EmbeddedData.ReadInt32(6956) != 0;
		}

		internal static bool HasEscape(string name)
		{
			// Both outcomes are stored flags, so the answer for known and unknown names comes from
			// data, not from the lookup alone.
			if (HashtableContainsKey.ContainsKey(escapes, name))
			{
				return EmbeddedData.ReadInt32(6960) != 0;
			}
			return EmbeddedData.ReadInt32(6964) != 0;
		}

		internal static char GetEscape(string name)
		{
			if (HashtableContainsKey.ContainsKey(escapes, name))
			{
				// InitEscapes stores each value boxed as char, and this cast unboxes it.
				return (char)HashtableLookup.GetValue(escapes, name);
			}
			// Unknown names get a stored default character instead of an exception.
			return (char)EmbeddedData.ReadInt32(6968);
		}

		private static bool IsWord(string word, int index)
		{
			// Static object.Equals compares string contents ordinally and tolerates null on either
			// side.
			return object.Equals(word, StringPool.ReadPackedString(index));
		}

		/// <summary>
		/// The context must be in the chosen list and also be a type word; otherwise the flag
		/// stored at fallbackIndex decides.
		/// </summary>
		private static bool IsTypeWordIn(ArrayList contexts, string context, int fallbackIndex)
		{
			if (ArrayListContains.Contains(contexts, context))
			{
				return IsTypeWord(context);
			}
			return EmbeddedData.ReadInt32(fallbackIndex) != 0;
		}

		/// <summary>
		/// Entries keep the order of the indices passed in.
		/// </summary>
		private static ArrayList CreateList(params int[] indices)
		{
			ArrayList list = ArrayListFactory.CreateList();
			foreach (int index in indices)
			{
				ArrayListAdd.Add(list, StringPool.ReadPackedString(index));
			}
			return list;
		}

		private static void InitReservedWords()
		{
			reservedWords = CreateList(
				16344, 16347, 16356, 16371, 16386, 16389, 16396, 16403, 16416, 16425,
				16432, 12044, 6835, 16439, 16442, 16449, 16456, 16467, 16480, 16483,
				16486, 11924, 16495, 16504, 16517, 12423, 16530, 16537, 16540);
		}

		private static void InitTypeWords()
		{
			typeWords = CreateList(
				16547, 16568, 16577, 12378, 16592, 16278, 16601, 16608, 16615, 16288,
				16620, 16629, 16634, 16639, 16644, 16649, 16654, 14975, 16293, 11402,
				16659, 16308, 16664, 16671, 16311, 16283, 16682, 16322, 16303, 16333,
				16298, 16699, 16704);
		}

		private static void InitModifierWords()
		{
			modifierWords = CreateList(
				16709, 16718, 16727, 16744, 16749, 16756, 16767, 16772, 16779, 16790,
				12664, 16805, 16814);
		}

		private static void InitLiteralWords()
		{
			literalWords = CreateList(
				16825, 16718, 16727, 16261, 16838, 16855, 16872, 16881, 16894, 16901,
				16918, 16935, 16948, 16965, 16978, 16991, 6821, 17004);
		}

		private static void InitStatementWords()
		{
			statementWords = CreateList(
				16568, 16261, 16278, 16288, 16872, 14975, 16293, 16308, 16311, 16283,
				16322, 16333, 16303, 16298);
		}

		private static void InitContextWords()
		{
			// Lists 2 and 3, and lists 6 and 9, are built from identical indices, so each pair
			// holds equal contents while remaining separate objects.
			contextWords1 = CreateList(16261, 16298, 16333, 16322, 16311);
			contextWords2 = CreateList(16278, 16288);
			contextWords3 = CreateList(16278, 16288);
			contextWords4 = CreateList(16293);
			contextWords5 = CreateList(16311, 16333, 16322);
			contextWords10 = CreateList(16333, 16322, 16311, 16298);
			contextWords6 = CreateList(16283, 16303, 16298, 16311, 16322, 16333);
			contextWords9 = CreateList(16283, 16303, 16298, 16311, 16322, 16333);
			contextWords8 = CreateList(16311, 16322);
			contextWords7 = CreateList(16311, 16333);
		}

		private static void InitEscapes()
		{
			// Position i in this array pairs with the character stored at offset 6972 + 4i.
			int[] nameIndices =
			{
				17015, 17028, 17041, 17052, 17063, 17074, 17085, 17096, 17109, 17122,
				17137, 17148, 17159, 17166, 17173, 17180, 17191, 17202, 17213, 17226,
				17239, 17248, 17257, 17268, 17277, 17286, 17299, 17308, 17315, 17328,
				17341, 17350, 17357, 17364, 17373, 17384, 17393, 17402, 17413, 17420,
				17433, 17446, 17459, 17468, 17477, 17484, 17495, 17506, 17517, 17530,
				17543, 17556, 17567, 17578, 17591, 17604, 17615, 17624, 17633, 17648,
				17663, 17674, 17681, 17688, 17695, 17702, 17711, 17720, 17729, 17740,
				17749, 17762, 17775, 17788, 17801, 17812, 17823, 17834, 17839, 17844,
				17853, 17862, 17875, 17888, 17901, 17914, 17925, 17936, 17947, 17960,
				17973, 17984, 17995, 18002, 18011, 18020, 18033, 18042, 18051, 18060,
				18071, 18082, 18095, 18108, 18117, 18128, 18137, 18146, 18157, 18168,
				18173, 18186, 18199, 18206, 18213, 18226, 18237, 18242, 18251, 18262,
				18273, 18286, 18297, 18302, 18307, 18318, 18327, 18338, 18343, 18348,
				18355, 18366, 18375, 18388, 18401, 18406, 18411, 18424, 18435, 18446,
				18457, 18470, 18483, 18494, 18505, 18516, 18531, 18546, 18557, 18562,
				18571, 18580, 18593, 18606, 18619, 18632, 18645, 18654, 18663, 18672,
				18681, 18694, 18703, 18710, 18717, 18722, 18729, 18742, 18753, 18764,
				18775, 18784, 18793, 18800, 18807, 18816, 18827, 18836, 18847, 18856,
				18865, 18876, 18887, 18896, 18903, 18916, 18923, 18930, 18937, 18950,
				18961, 18972, 18985, 18998, 19007, 19016, 19023, 19034, 19045, 19058,
				19065, 12423, 19078, 19087, 16530, 19094, 19103, 19112, 19121, 19130,
				19141, 19148, 19155, 19168, 19179, 19190, 19207, 19220, 19231, 19242,
				19253, 19264, 19275, 19288, 19301, 19310, 19319, 19330, 19341, 19354,
				19367, 19374, 19385, 19400, 19415, 19424, 19433, 19446, 19451, 19456,
				19469, 19482, 19489, 19498, 19507, 19516, 19525, 19532
			};

			escapes = HashtableFactory.CreateTable();
			for (int i = 0; i < nameIndices.Length; i++)
			{
				// Offsets advance four bytes per entry: entry 0 reads 6972, entry 1 reads 6976,
				// entry 2 reads 6980.
				HashtableStore.Put(escapes, StringPool.ReadPackedString(nameIndices[i]), (object)(char)EmbeddedData.ReadInt32(6972 + i * 4));
			}
		}
	}
}
