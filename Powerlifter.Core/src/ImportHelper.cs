using Android.Util;
using Powerlifter.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Powerlifter
{
	/// <summary>
	/// Standardizuje a opravuje importovaná data.
	/// </summary>
	public static class ImportHelper
	{
		#region Private Class Object Constructor

		static readonly Dictionary<string, string> m_Replacements;
		static readonly Regex rxWeightClass = new Regex(@"(\s+|^)(?<op>do|nad|\-|\+)?\s*(?<weight>\d{2,}([,\.]\d+)?)\s*(kg|lb)?(\s+|$)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

		static readonly string[] Name_Specials = new string[]
		{
			"Van",
			"Von",
			"de",
			"der",
			"den",
			"Mc",
			"El",
			"De La",
			"Del",
			"Da",
		};

		static readonly string[] Name_Titles1 = new string[]
		{
			"Bc.",
			"Bc",
			"BcA.",
			"BcA",
			"Ing.",
			"Ing",
			"Ing. arch.",
			"MUDr.",
			"MUDr",
			"MDDr.",
			"MVDr.",
			"MgA.",
			"Mgr.",
			"Mgr",
			"JUDr.",
			"JUDr",
			"PhDr.",
			"PhDr",
			"RNDr.",
			"RNDr",
			"PharmDr.",
			"ThLic.",
			"ThDr.",
			"prof.",
			"doc.",
			"PaedDr.",
			"PaedDr",
			"Dr.",
			"PhMr.",
		};

		static readonly string[] Name_Titles2 = new string[]
		{
			"Ph.D.",
			"PhD.",
			"Th.D.",
			"ThD.",
			"CSc.",
			"CSc",
			"DrSc.",
			"DrSc", 
			"dr. h. c.",
			"DiS.",
			"DiS",
		};

		static readonly string[] Name_Titles3 = new string[]
		{
			"MBA",
			"LLM",
			"MSc",
			"BBA",
			"DBA",
		};

		#endregion

		#region Public Class Object Constructor

		/// <summary>
		/// Statický konstruktor.
		/// </summary>
		static ImportHelper()
		{
			// Načte výchozí převody
			m_Replacements = new Dictionary<string, string>();
			using (Stream str = ResUtils.GetStream(typeof(ImportHelper), "Replacements.txt"))
			{
				using (StreamReader rr = new StreamReader(str, Encoding.UTF8))
				{
					string line = null;
					while ((line = rr.ReadLine()) != null)
					{
						if (!Strings.IsEmpty(line) && !line.StartsWith("#"))
						{
							string[] items = line.Split('=');
							m_Replacements.Add(Strings.RemoveDiacritics(items[0]).Trim(), items[1].Trim());
						}
					}
				}
			}
		}

		#endregion

		#region Other Public Methods

		/// <summary>
		/// Vyhledá náhradu textu podle disponibilních externích zdrojů.
		/// </summary>
		/// <param name="text">Text pro který se bude náhrada hledat.</param>
		/// <returns>Náhrada textu nebo v případě že náhrada není podporována pak stejná hodnota jako předaná hodnota.</returns>
		public static string FindReplacement(string text)
		{
			if (Strings.IsEmpty(text))
				return String.Empty;

			string normalText = Strings.RemoveDiacritics(text.Trim()).Trim();
			foreach (KeyValuePair<string, string> item in m_Replacements)
			{
				if (String.Compare(item.Key, normalText, true) == 0)
					return item.Value;
			}

			// Pokud není nalezena náhrada,  pak se vrátí stejná hodnota
			return text.Trim();
		}

		/// <summary>
		/// Opraví výslovnostní chyby v textu na základě předdefinovaných vzorů.
		/// </summary>
		/// <param name="name">Text který bude upraven.</param>
		/// <returns>Upravený text podle vzorů.</returns>
		public static string NormalizeMistakes(string name)
		{
			if (name == null)
				return null;

			name = Strings.RemoveDiacritics(name);

			var sb = new StringBuilder();
			char lastc = '\0';
			for (int i = 0; i < name.Length; i++)
			{
				char c = name[i];
				switch (c)
				{
					case 'z': c = 's'; break;
					case 'Z': c = 'S'; break;
					case 'y': c = 'i'; break;
					case 'Y': c = 'I'; break;
				}
				if (c != lastc)
					sb.Append(c);
				lastc = c;
			}

			// Vyřeší se ae -> a, oe -> o
			sb.Replace("ae", "a");
			sb.Replace("oe", "o");

			return sb.ToString();
		}

		#endregion

		private static bool PrepareTitle(ref string title, ref string name)
		{
			var stringComparison = title.IndexOf('.') < 0 ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;

			// Pokusí se najít titul mezi jménem
			int indexOf = name.IndexOf(" " + title + " ", stringComparison);
			if (indexOf < 0)
				indexOf = name.IndexOf(", " + title + " ", stringComparison);
			if (indexOf < 0)
				indexOf = name.IndexOf(", " + title + ",", stringComparison);
			if (indexOf < 0)
				indexOf = name.IndexOf(" " + title + ",", stringComparison);
			if (indexOf >= 0)
			{
				// Řeší se zapsání v celku jako dodatečný titul
				//      Příklad: Petr, doc. CSc. Novák, DrSc. 
				title = name.Substring(indexOf + (name[indexOf] == ',' ? 2 : 1), title.Length);
				name = name.Remove(indexOf + (name[indexOf] == ',' ? 2 : 1), title.Length);
				return true;
			}

			// Pokusí se predefinováný titul najít na začátku
			indexOf = name.IndexOf(title + " ", stringComparison);
			if (indexOf < 0)
				indexOf = name.IndexOf(title + ",", stringComparison);
			if (indexOf == 0)
			{
				// Titul je uveden na začátku jména
				//		příklad: Mgr. Ing. Petr 
				title = name.Substring(indexOf, title.Length);
				name = name.Remove(indexOf, title.Length);
				return true;
			}

			// Pokusí se predefinováný titul najít na konci
			indexOf = name.LastIndexOf(" " + title, stringComparison);
			if (indexOf < 0)
				indexOf = name.LastIndexOf(", " + title, stringComparison);
			if (indexOf >= 0)
			{
				// Titul je uveden na konci jména
				//		př.: Petr Nějaký Ing. 
				if (indexOf == name.Length - title.Length - (name[indexOf] == ',' ? 2 : 1))
				{
					title = name.Substring(indexOf + (name[indexOf] == ',' ? 2 : 1), title.Length);
					name = name.Remove(indexOf + (name[indexOf] == ',' ? 2 : 1), title.Length);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Na základně zadaného textu se pokusí extrahovat jméno, příjmení a tituly osoby.
		/// </summary>
		/// <param name="name">Text z kterého se bude extrhovat informace.</param>
		/// <param name="firstname">Jméno osoby nebo NULL pokud nelze určit nebo je v textu obsažena.</param>
		/// <param name="surname">Přijmení osoby nebo NULL pokud nelze určit nebo je v textu obsažena.</param>
		/// <param name="title">Titul osoby nebo NULL pokud nelze určit nebo je v textu obsažen.</param>
		public static void ParseName(string name, out string firstname, out string surname, out string title)
		{
			firstname = null;
			surname = null;
			title = null;

			if (name == null)
				return;

			string nameTitle = String.Empty;
			foreach (string nt in Name_Titles3)
			{
				string preparedTitle = nt;
				if (PrepareTitle(ref preparedTitle, ref name))
				{
					nameTitle += (nameTitle.Length > 0 ? " " : "") + preparedTitle;
				}
			}

			string nameLabel = String.Empty;
			if (name.IndexOfAny(new char[] { '.', ',' }) >= 0)
			{
				// Extrakce titulů jména
				foreach (string nt in Name_Titles1)
				{
					string preparedTitle = nt;
					if (PrepareTitle(ref preparedTitle, ref name))
						nameTitle += (nameTitle.Length > 0 ? " " : "") + preparedTitle;
				}
				foreach (string nl in Name_Titles2)
				{
					string preparedLabel = nl;
					if (PrepareTitle(ref preparedLabel, ref name))
						nameLabel += (nameLabel.Length > 0 ? " " : "") + preparedLabel;
				}
			}

			if (nameTitle.Length > 0 || nameLabel.Length > 0)
				name = Strings.NormalizeWhitespaces(name).Trim();

			// Položku která je označena čárkou je třeba řešit vždy jako titul.
			// Standardní položky jako ml. nebo st. jsou uváděny včetně čárky.
			//		El Titanic, ml. 
			//		Mlynář, st.
			//		Třetí Petr, MUDr., DrSc. ,Ing. 
			int indexOf = name.IndexOf(',');
			if (indexOf >= 0)
			{
				// Odstranění přebytečných čárek v textu
				if (name.LastIndexOf(',') != indexOf)
					name = Strings.Join(name.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), ", ");
				indexOf = name.IndexOf(',');

				if (indexOf >= 0)
				{
					// Pokud je jméno v pořadí Příjmení, Jméno pak se prohazuje a odstraňuje se čárka.
					string itemOne = name.Substring(indexOf + 1).Trim();
					string itemTwo = name.Substring(0, indexOf).Trim();
					if (Strings.IndexOfWhitespace(itemTwo) < 0 && itemOne.IndexOf('.') < 0)
						name = itemTwo + " " + itemOne;
					else
					{
						// Druhá část je titul
						name = itemTwo;
						if (!Strings.IsEmpty(itemOne))
						{
							if (nameLabel.Length > 0)
								nameLabel += " ";
							nameLabel += itemOne;
						}
					}
				}
			}

			// Sestavení titulu
			if (nameTitle.Length > 0 || nameLabel.Length > 0)
				title = Strings.Join(new string[] { nameTitle, nameLabel }, ", ");

			bool upperChars = false;
			int wordChar = 0;
			int upperChar = 0;
			int splits = 0;
			int words = 0;
			int indexS = -1;
			int indexE = -1;
			for (int i = 0; i < name.Length; i++)
			{
				var chr = name[i];
				if (Char.IsWhiteSpace(chr) || Char.IsSeparator(chr) || (i == name.Length - 1 && upperChars))
				{
					// Detekována mezera / konec slova
					if (upperChars)
					{
						if (upperChar == wordChar)
						{
							if (upperChar > 1)
								indexE = i;
							else if (indexE < 0)
								indexS = -1;
							splits++;
						}
						else
						{
							if (indexE < indexS)
								indexS = -1;
						}
					}
					upperChars = false;
				}
				else
				{
					if (!upperChars)
					{
						// Detekován začátek slova
						wordChar = upperChar = 0;
						words++;
					}

					// Detekována nová pozice
					upperChars = true;
					if (Char.IsLetterOrDigit(chr))
					{
						wordChar++;
						if (Char.IsDigit(chr) || Char.IsUpper(chr))
						{
							upperChar++;
							if (upperChar == 1 && upperChar == wordChar && indexS < 0)
								indexS = i;
						}
					}
				}
			}

			// Pokud jsou některá slova psána celá velkými písmeny, jedná se o příjmení
			if (splits > 0 && splits < words && indexE >= 0)
			{
				if (indexS >= 0)
				{
					// UPPERFULL FIRST-NAME
					surname = name.Substring(indexS, indexE - indexS + 1).Trim();
					firstname = name.Substring(0, indexS).Trim() + " " + name.Substring(indexE + 1).Trim();
					firstname = firstname.Trim();
					return;
				}

				// Příjmení je uvedeno na začátku
				surname = name.Substring(0, indexE).Trim();
				firstname = name.Substring(indexE + 1).Trim();
				return;
			}

			foreach (string namesPref in Name_Specials)
			{
				if (name.StartsWith(namesPref + " ", StringComparison.OrdinalIgnoreCase))
				{
					surname = (surname != null ? surname + " " : "") + namesPref;
					name = name.Substring(namesPref.Length + 1);
				}
			}

			// Zhleadání druhého slova ve jméně které je hned vedle sebe, pokud nenajde odděluje se podle nalazení první mezery.
			//		Př. 1. Petr Novák
			//		Př. 2. Hugh Henry De Piña de los Rìos
			indexOf = name.IndexOf('-');
			if (indexOf >= 0)
			{
				// Začínají-li prvky oddělené pomlčkou přímo vedle sebe pak se tato podmínka nebere v potaz
				//		Př. 1. Petr - Pavel Novák
				//		Př. 2. Novák - Petr Pavel
				var index = Strings.IndexOfWhitespace(name);
				if (index > 0 && index < indexOf && !Strings.IsEmpty(name.Substring(index, indexOf - index)))
					indexOf = -1;
				else
					// Prvek za pomlčkou se přeskakuje
					indexOf = Strings.IndexOfLetter(name, indexOf + 1, false, false);
			}
			int indexNw = Strings.IndexOfWhitespace(name, Math.Max(indexOf, 0));

			// Pokud není nalezena mezera pak se jméno vrací v celku
			if (indexNw >= 0)
			{
				surname = (surname != null ? surname + " " : "") + name.Substring(0, indexNw).Trim();
				firstname = name.Substring(indexNw + 1).Trim();
				return;
			}
			
			surname = (surname != null ? surname + " " : "") + name;
		}

		/// <summary>
		/// Prohodí pořadí prefixe a zbytek v zadaném jméně nebo textu.
		/// Podpora jmen typu Jan van den Berg, Novák Jan Petr atd. 
		/// </summary>
		/// <param name="name">Původní text ze kterého dle prefixu nebo jména se bude upravovat jméno.</param>
		/// <returns>Nový text s upraveným je mnem pokud je to možné nebo původní text.</returns>
		public static string SwitchName(string name)
		{
			if (name == null)
				return name;

			string[] items = name.Split(' ');
			if (items.Length <= 1)
				return name;
			name = items[items.Length - 1];
			for (int i = 0; i < items.Length - 1; i++)
				name += " " + items[i];
			return name;
		}

		/// <summary>
		/// Určuje zda dvě jména m/ly být zapsána na stejnou osobu.
		/// Pokud je shodná (konec) - první jméno, pak je jméno vhodné pro hledání a vyhledávání osob.
		/// </summary>
		/// <param name="name1">První zadané jméno.</param>
		/// <param name="name2">Další zadané jméno.</param>
		/// <param name="levenstein">Hodnota co je bod lefšteina porovnávajících textů a kolik kroků je zapotřebí pro to aby byly totožné.</param>
		/// <param name="prepareNames">Pokud je TRUE pak jsou jména připravena odstraněním přebyte ČRLF nebo dvojích mezer. </param>
		/// <returns>
		/// TRUE pokud jména vykazují podstatnou shodu a jsou zapisována na stejnou osobu, FALSE v opačném případě.
		/// </returns>
		public static bool IsPropablySamePerson(string name1, string name2, out int levenstein, bool prepareNames = false)
		{
			if (prepareNames)
			{
				name1 = Strings.RemoveDiacritics(Strings.WhitespacesToSpaces(name1, true))?.Trim();
				name2 = Strings.RemoveDiacritics(Strings.WhitespacesToSpaces(name2, true))?.Trim();
			}

			// Pokud jsou zadaná jména stejná pak se vrací ihned
			if (String.Compare(name1, name2, true) == 0)
			{
				// Jména jsou totožná tudíž nejsou rozdíly.
				levenstein = 0;
				return true;
			}

			// Pokusí se prohodit jména [Nováková Jana] => [Jana Nováková]
			string tryName2 = SwitchName(name2);
			if (String.Compare(name1, tryName2, true) == 0)
			{
				// Jména jsou totožná tudíž nejsou rozdíly.
				levenstein = 0;
				return true;
			}

			// Vyextrahuje se jména do kolekce
			string[] items1 = name1.Split(new char[] { ' ', ',', '-', '.' }, StringSplitOptions.RemoveEmptyEntries);
			string[] items2 = name2.Split(new char[] { ' ', ',', '-', '.' }, StringSplitOptions.RemoveEmptyEntries);

			// Oříznutí položek kolekcí pro porovnání
			for (int i = 0; i < items1.Length; i++) items1[i] = items1[i].Trim();
			for (int i = 0; i < items2.Length; i++) items2[i] = items2[i].Trim();

			// Prohlendávání kolekce které obsahuje shodu ve sring1 - sting2
			int minCount = Math.Min(items1.Length, items2.Length);
			int combines = 0;
			int combines1 = 0;
			int combinesi = 0;
			int combinesl = 0;
			for (int index = 0; index < items1.Length; index++)
			{
				var str = items1[index];
				var maxRound = minCount == 1 ? 1 : (str.Length >= 5 ? 3 : 2);
				for (var round = 1; round <= maxRound; round++)
				{
					if (round == 3) // Ready for next round:  normalize string1.
						str = str.ToLowerInvariant();

					bool breakLoop = false;
					int L = int.MaxValue;
					for (int i = 0; i < items2.Length; i++)
					{
						var value = items2[i];

						// Vyextrahování metody porovnávání
						if (round == 1 && String.Compare(str, value, true) == 0)
						{
							// Totožné stringy ignorující velikost písmen
							combines++;

							// Pokud je řetězec delší než tři znaky pak se to počítá do rozsahu více jak jedna shoda v textu
							if (str.Length > 3)
								combines1++;

							breakLoop = true;   // goto next number, this number was found.
							break;
						}

						if (round == 2)
						{
							if (value.StartsWith(str, StringComparison.InvariantCultureIgnoreCase) || str.StartsWith(value, StringComparison.InvariantCultureIgnoreCase))
							{
								combinesi++;
								breakLoop = true;   // goto next number, this number was (at least partially) found.
								break;
							}
						}

						if (round == 3)
						{
							// Normalize string2 and compare leveshtein distance.
							int leven = Levenstein(str, value.ToLowerInvariant());
							if (leven < L)
								L = leven;
						}
					}

					if (round == 3)
					{
						// How much difference would we accept for current number?
						int acceptableDifference = 1 + (str.Length - 5) / 3;
						if (L <= acceptableDifference)
						{
							combinesl++;
							breakLoop = true;   // goto next number, this number was (at least partially) found.
						}
					}

					if (breakLoop)
						break;
				}
			}

			// Vrácení hodnoty Lefšeština.
			levenstein = Levenstein(name1, name2);

			// Určuje zda může být jedna z osob zadaná jako jedna shoda
			var maxCount = Math.Max(items1.Length, items2.Length);
			if (minCount == 1 && maxCount == 1)
				return combines == 1;
			if (minCount == 1 && maxCount == 2)
				return combines1 > 0;

			// Business Logic
			return (maxCount <= 2 || combines1 > 0) && (combines > 1 || combines > 0 && combinesl > 0 || combines > 0 && items1.Length == items2.Length && combinesi == items1.Length - combines || combines > 0 && items1.Length != items2.Length && combinesi >= Math.Max(minCount - combines, 1));
		}

		public static int Levenstein(string text1, string text2)
		{
			if (String.IsNullOrEmpty(text1) && String.IsNullOrEmpty(text2))
				return 0;
			if (String.IsNullOrEmpty(text1))
				return text2.Length;
			if (String.IsNullOrEmpty(text2))
				return text1.Length;

			int N = text1.Length;
			int M = text2.Length;

			int[,] D = new int[N + 1, M + 1];
			int i, j;

			i = 0;
			while (i <= N) D[i, 0] = i++;
			j = 0;
			while (j <= M) D[0, j] = j++;
			for (i = 1; i <= N; i++)
			{
				for (j = 1; j <= M; j++)
				{
					int penalty = (text2[j - 1] == text1[i - 1]) ? 0 : 1;
					D[i, j] = Math.Min(Math.Min(
						D[i - 1, j] + 1, // deletion of column j
						D[i, j - 1] + 1), // insertion of row j
						D[i - 1, j - 1] + penalty); // substitution for element i,j
				}
			}
			return D[N, M];
		}

		/// <summary>
		/// Standardizuje jméno osoby nebo zvoleného typu znak po znaku, alternativně mění dle pevně daných entit.
		/// </summary>
		/// <param name="name">
		/// Text který se bude sladovat a standardizovat.
		/// </param>
		public static string CorrectName(string name)
		{
			return CorrectName(name, false);
		}

		/// <summary>
		/// Standardizuje jméno osoby nebo zvoleného typu znak po znaku, alternativně mění dle pevně daných entit.
		/// </summary>
		/// <param name="name">
		/// Text který se bude sladovat a standardizovat.
		/// </param>
		/// <param name="personMode">
		/// Ze jmena se budou vyndavat extra veci. (Tj. informace o OMS klubu, info o Ml. nebo ST., atd..).
		/// </param>
		public static string CorrectName(string name, bool personMode)
		{
			if (Strings.IsEmpty(name))
				return String.Empty;
			string suffix = null;

			// Nahrazení všech bílých znaků aby se dalo pracovat s mezerou
			name = Strings.WhitespacesToSpaces(name, true);

			// Odstranění případných suffixů u názvů klubů
			if (!personMode)
			{
				// +++ prace s klubovymi info
				name = name.Replace(", z.s.", "").Replace(", z. s.", "").Replace(" z.s.", "").Replace(" z. s.", "");
				name = name.Replace(", s.r.o.", "").Replace(", s. r. o.", "").Replace(" s.r.o.", "").Replace(" s. r. o.", "");

				// Vytáhne se případný suffix z jména klubu, tento se přidá až na konci úpravy.
				int index = name.IndexOfAny(new char[] { '"', '\'', '-' });
				if (index >= 0)
				{
					suffix = name.Substring(index);
					name = name.Substring(0, index);
				}
			}

			name = FindReplacement(name);
			if (name.EndsWith(","))
				name = name.Substring(0, name.Length - 1);

			// Typické korekce OMS klubů
			if (!personMode)
			{
				if (name.StartsWith("TJ SO "))
					name = "TJ Sokol " + name.Substring(6);
				else if (name.StartsWith("SO "))
					name = "Sokol " + name.Substring(3);
			}

			name = name.Replace("MISTROSTVI", "Mistrovství");
			name = name.Replace("MISTROVSTVI", "Mistrovství");
			name = name.Replace("MISTROVSTVÍ", "Mistrovství");
			name = name.Replace("mistrovstvi", "Mistrovství");
			name = name.Replace("mistrovství", "Mistrovství");
			name = name.Replace(".Mistrovství", ". Mistrovství");
			name = name.Replace("ČECHY", "Čechy");
			name = name.Replace("CECHY", "Čechy");
			name = name.Replace("ČECH", "Čech");
			name = name.Replace("CECH", "Čech");
			name = name.Replace("ČESKÁ", "Česká");
			name = name.Replace("CESKA", "Česká");

			// MORAVA
			name = name.Replace("MORAVY", "Moravy");
			name = name.Replace("MORAVA", "Morava");
			name = name.Replace("MORAVSKÁ", "Moravská");
			name = name.Replace("MORAVSKA", "Moravská");

			// Strany
			name = name.Replace("JIHOZÁPADNÍCH", "Jižních a Západních");
			name = name.Replace("JIŽNÍCH", "Jižních");
			name = name.Replace("SEVERNÍCH", "Severních");
			name = name.Replace("ZÁPADNÍCH", "Západních");
			name = name.Replace("VÝCHODNÍCH", "Východních");
			name = name.Replace("STŘEDNÍCH", "Středních");

			name = name.Replace("JIŽNÍ", "Jižní");
			name = name.Replace("JIZNI", "Jižní");
			name = name.Replace("SEVERNÍ", "Severní");
			name = name.Replace("SEVERNI", "Severní");
			name = name.Replace("Severni", "Severní");

			name = name.Replace("MUŽŮ A ŽEN", "mužů a žen");
			name = name.Replace("MUŽŮ a ŽEN", "mužů a žen");
			name = name.Replace("MUŽŮ", "mužů");
			name = name.Replace("ŽEN", "žen");
			name = name.Replace("MUŽI", "muži");
			name = name.Replace("ŽENY", "ženy");
			name = name.Replace("JUNIORŮ", "juniorů");
			name = name.Replace("DOROSTU", "dorostu");
			name = name.Replace("DOROSTENCŮ", "dorostenců");
			name = name.Replace("MASTERS", "Masters");
			name = name.Replace("MASTER", "Masters");
			name = name.Replace("masters", "Masters");
			name = name.Replace("master", "Masters");
			name = name.Replace("VETERÁNŮ", "Masters");
			name = name.Replace("VETERANU", "Masters");
			name = name.Replace("DRUŽSTEV", "družstev");
			name = name.Replace("DRUZSTEV", "družstev");
			name = name.Replace("V SILOVÉM TROJBOJI", "v silovém trojboji");
			name = name.Replace("V BENČPRESU", "v benčpresu");
			name = name.Replace("V BENČI", "v benčpresu");
			name = name.Replace("V TLAKU V LEHU", "v benčpresu");
			name = name.Replace("v tlaku v lehu", "v benčpresu");
			name = name.Replace("ČESKÉ REPUBLIKY", "ČR");		// [Česká Republika]
			name = name.Replace("CESKE REPUBLIKY", "ČR");
			name = name.Replace("České Republiky", "ČR");
			name = name.Replace("Ceske Republiky", "ČR");
			name = name.Replace("České republiky", "ČR");
			name = name.Replace("Ceske republiky", "ČR");
			name = name.Replace("LIGA", "Liga");

			if (personMode)
			{
				string[] items = name.Trim().Split(',');
				if (items.Length > 1)
					name = items[0].Trim();
				else
				{
					name = name.Replace(" ml.", "");
					name = name.Replace(" st.", "");
				}
				name = name.Replace(" *", "");
			}
			else
			{
				// Pokud jsou hledané jména klubu, pak se zde přidá případný suffix
				if (suffix != null)
					name += " " + suffix;
			}
			return name.Trim();
		}

		/// <summary>
		/// Převede název kontingentu na název klubu.
		/// </summary>
		/// <param name="name">Název kontingentu.</param>
		/// <returns>Upravený název klubu.</returns>
		public static string ContingentToClub(string name)
		{
			string suffix;
			return ContingentToClub(name, out suffix);
		}

		/// <summary>
		/// Převede název kontingentu na název klubu.
		/// Jednoznakové označení klubu za oddělovačem se vrací zvlášť.
		/// </summary>
		/// <param name="name">Název kontingentu.</param>
		/// <param name="suffix">Jednoznakové označení klubu nebo NULL.</param>
		/// <returns>Upravený název klubu.</returns>
		public static string ContingentToClub(string name, out string suffix)
		{
			suffix = null;
			if (Strings.IsEmpty(name))
				return String.Empty;

			// Odstranění případných suffixů u názvů klubů
			var index = name.IndexOfAny(new char[] { '"', '\'', '-' });
			if (index >= 0)
			{
				// Do suffixu se ukládá označení klubu
				suffix = Strings.Extract(name.Substring(index + 1), true, true);
				if (suffix.Length == 1)
					return CorrectName(name.Substring(0, index).Trim(), false);

				// Pokud označení není jednoznakové, pak se suffix nastavuje na NULL
				suffix = null;
			}

			return CorrectName(name, false);
		}

		/// <summary>
		/// Opravuje zadanou hodnotu disciplíny.
		/// </summary>
		/// <param name="liftedWeight">
		/// Hodnota disciplíny zadaná jako textový řetězec.
		/// </param>
		/// <returns>
		/// Hodnota zadané dispciplíny jako decimal.
		/// </returns>
		public static decimal CorrectLift(string liftedWeight)
		{
			return CorrectLift(liftedWeight, true);
		}

		/// <summary>
		/// Opravuje zadanou hodnotu disciplíny.
		/// </summary>
		/// <param name="liftedWeight">
		/// Hodnota disciplíny zadaná jako textový řetězec.
		/// </param>
		/// <param name="supportAbbrev">
		/// Pokud je Parametr TRUE pak se testují i záporná značení jako: xxxn nebo xxxx.
		/// </param>
		/// <returns>
		/// Hodnota zadané dispciplíny jako decimal.
		/// </returns>
		public static decimal CorrectLift(string liftedWeight, bool supportAbbrev)
		{
			if (Strings.IsEmpty(liftedWeight))
				return 0;

			// Odstranění bílých znaků a vlastních znaků
			liftedWeight = Strings.WhitespacesToSpaces(liftedWeight, false);
			liftedWeight = liftedWeight.Replace(" ", "");
			if (supportAbbrev)
			{
				// Odstranění případné hvězdičky na začátku nebo na konci
				if (liftedWeight.StartsWith("*"))
					liftedWeight = liftedWeight.Substring(1);
				else if (liftedWeight.EndsWith("*"))
					liftedWeight = liftedWeight.Substring(0, liftedWeight.Length - 1);

				// Vyřešení možných alternativ pro záporné hodnoty disciplín
				if (liftedWeight.StartsWith("n", StringComparison.CurrentCultureIgnoreCase) || liftedWeight.StartsWith("x", StringComparison.CurrentCultureIgnoreCase))
					liftedWeight = "-" + liftedWeight.Substring(1);
				else if (liftedWeight.EndsWith("-") || liftedWeight.EndsWith("n", StringComparison.CurrentCultureIgnoreCase) || liftedWeight.EndsWith("x", StringComparison.CurrentCultureIgnoreCase))
					liftedWeight = "-" + liftedWeight.Substring(0, liftedWeight.Length - 1);
			}
			else liftedWeight = Strings.ExtractNumber(liftedWeight);
			return Numbers.ParseDecimal(liftedWeight);
		}

		/// <summary>
		/// Opraví rok narození.
		/// Převádí dvoumístné hodnoty např. 85, 90, 91 na 1985, 1990, 1991 atd. Hodnoty nejvýše rovné posledním dvěma číslicím
		/// aktuálního roku se doplní do aktuálního století, ostatní do předchozího.
		/// </summary>
		/// <param name="year">Rok ke korekci.</param>
		/// <returns>Korigovaný rok nebo stejná hodnota pokud ke korekci nedošlo.</returns>
		/// <remarks>Záporná hodnota se vždy převede na absolutní hodnotu.</remarks>
		public static int CorrectBirthYear(int year)
		{
			// Záporné hodnoty se převedou na absolutní hodnotu
			if (year < 0)
				year = Math.Abs(year);
			if (year < 100)
			{
				var lastdigits = DateTime.Today.Year % 100;
				var guessedBase = DateTime.Today.Year - lastdigits;
				year += year <= lastdigits ? guessedBase : guessedBase - 100;
			}
			return year;
		}

		/// <summary>
		/// Opraví rok narození zadaný jako text.
		/// Převádí dvoumístné hodnoty např. 85, 90, 91 na 1985, 1990, 1991 atd.
		/// </summary>
		/// <param name="year">Rok ke korekci.</param>
		/// <returns>Korigovaný rok, nebo 0 pokud text neobsahuje číslo.</returns>
		public static int CorrectBirthYear(string year)
		{
			if (Strings.IsEmpty(year))
				return 0;

			var y = Numbers.ParseNullableInt(year);
			if (!y.HasValue)
				return 0;

			return CorrectBirthYear(y.Value);
		}

		/// <summary>
		/// Zpracuje a opraví formát datumu nebo datum vyextahuje z celkového zápisu, př. dd-mm-yyyy nebo jen details atd.
		/// </summary>
		/// <param name="birthDay">Exaktní datum v různém formátu.</param>
		/// <returns>Vrací zpracovaný nebo modifikovaný objekt SimpleDate.</returns>
		public static SimpleDate CorrectBirthDay(string birthDay)
		{
			if (Strings.IsEmpty(birthDay))
				return null;

			// Pokud je předáno číslo pak se jedná o rok a tento se jen zkoriguje
			if (Numbers.IsInt(birthDay))
				return new SimpleDate(CorrectBirthYear(Numbers.ParseInt(birthDay)), null, null);

			// Určování dalších datumů
			var items = birthDay.Split('.', '-', '/');
			if (items.Length < 2)
				return null;

			// Vrací se zpracovaný objekt datumu
			return new SimpleDate(CorrectBirthYear(Numbers.ParseInt(items[items.Length > 2 ? 2 : 1])), Numbers.ParseNullableInt(items[items.Length > 2 ? 1 : 0]), items.Length > 2 ? Numbers.ParseNullableInt(items[0]) : null);
		}

		/// <summary>
		/// Vyextrahuje z textu informace o kategorii.
		/// Nejdříve se testuje dorost (s číslem i bez), pak junioři, masters a nakonec otevřená kategorie.
		/// </summary>
		/// <param name="text">Text ze kterého se bude tahat kategorie.</param>
		/// <returns>Kategorie nebo NULL pokud ji nelze určit.</returns>
		public static Division GetDivision(string text)
		{
			if (Strings.IsEmpty(text))
				return null;

			// Normalizace textu pro aplikované funkce
			text = Strings.RemoveDiacritics(text);

			// Tahání specifických kategorií - je potřeba nejdřív otestovat dorost nebo juniory
			for (int i = 0; i <= 4; i++)
				if (Strings.Contains(text, "teens " + i, true) || Strings.Contains(text, "dorost " + i, true) || Strings.Contains(text, "dorostenci " + i, true) || Strings.Contains(text, "dorostenky " + i, true) || Strings.Contains(text, "dorast " + i, true) || Strings.Contains(text, "dorastenci " + i, true) || Strings.Contains(text, "dorastenky " + i, true) || Strings.Contains(text, "SJ" + i, true) || Strings.Contains(text, "T" + i, true))
					return new Division(DivisionCategory.SubJuniors, i);

			// Tahání před specifických kategoriích  - pokud je kategoriem dorostu a bez upřesňujícího čísla
			if (Strings.Contains(text, "dorost", true) || Strings.Contains(text, "dorast", true) || Strings.Contains(text, "teen", true) || Strings.Contains(text, "subjunior", true))
				return Division.SubJuniors;

			for (int i = 0; i <= 4; i++)
				if (Strings.Contains(text, "juniors " + i, true) || Strings.Contains(text, "juniori " + i, true) || Strings.Contains(text, "juniorky " + i, true) || Strings.Contains(text, "J" + i, true))
					return new Division(DivisionCategory.Juniors, i);

			// Tahání před specifických kategoriích  - pokud je kategoriem juniori a bez upřesňujícího čísla
			if (Strings.Contains(text, "junior", true))
				return Division.Juniors;

			for (int i = 0; i <= 15; i++)
				if (Strings.Contains(text, "masters " + i, true) || Strings.Contains(text, "masters" + i, true) || Strings.Contains(text, "M" + i, true) || Strings.Contains(text, "W" + i, true))
					return new Division(DivisionCategory.Masters, i);

			// Pokud je vyznačen masters bez čísla, pak se vrací masters bez upřesnění
			if (Strings.Contains(text, "masters", true) || Strings.Contains(text, " M ", true) || Strings.Contains(text, " W ", true) || text.EndsWith(" M", StringComparison.CurrentCultureIgnoreCase) || text.EndsWith(" W", StringComparison.CurrentCultureIgnoreCase))
				return Division.Masters;

			// Muži, ženy a senioři patří do otevřené kategorie
			if (Strings.Contains(text, "muzi", true) || Strings.Contains(text, "zeny", true) || String.Compare(text, "senior", true) == 0)
				return Division.Open;

			// Vrací se obecná kategorie
			if (Strings.Contains(text, "men", true) || Strings.Contains(text, "women", true) || String.Compare(text, "open", true) == 0)
				return Division.Open;

			// Kategorie nelze detekovat, bude se detekovat dle věku nebo nebude řešena nijak.
			return null;
		}

		/// <summary>
		/// Vyextrahuje z textu informace o kategorii.
		/// </summary>
		/// <param name="text">Text ze kterého se bude tahat kategorie.</param>
		/// <returns>Kategorie nebo NULL pokud ji nelze určit.</returns>
		public static Division GetDivisionEx(string text)
		{
			if (Strings.IsEmpty(text))
				return null;

			text = Strings.RemoveDiacritics(text).Trim();
			try
			{
				Division division = Utils.ChangeType<Division>(text);
				return division;
			}
			catch (ArgumentException)
			{
				return GetDivision(text);
			}
		}

		/// <summary>
		/// Detekuje zda zadaný text je označením pohlaví.
		/// </summary>
		/// <param name="text">Text v němž se bude hledat označení pohlaví.</param>
		/// <returns>Sex případně NULL.</returns>
		public static Sex? GetSex(string text)
		{
			if (Strings.IsEmpty(text))
				return null;

			// Normalizace dostupného textu
			text = Strings.RemoveDiacritics(text);

			// Označení mužů
			if (String.Compare(text, "M", true) == 0 || Strings.Contains(text, "muzi", true) || Strings.Contains(text, "juniori", true) || Strings.Contains(text, "dorostenci", true) || Strings.Contains(text, "dorastenci", true) || Strings.Contains(text, "chlapci", true) || Strings.Contains(text, "boys", true) || Strings.Contains(text, "men", true) && !Strings.Contains(text, "women", true))
				return Sex.Male;

			// Označení žen
			if (String.Compare(text, "W", true) == 0 || String.Compare(text, "Z", true) == 0 || String.Compare(text, "F", true) == 0 || Strings.Contains(text, "zeny", true) || Strings.Contains(text, "juniorky", true) || Strings.Contains(text, "dorostenky", true) || Strings.Contains(text, "dorastenky", true) || Strings.Contains(text, "divky", true) || Strings.Contains(text, "girls", true) || Strings.Contains(text, "women", true))
				return Sex.Female;

			// Pohlaví nelze detekovat.
			return null;
		}

		/// <summary>
		/// Vyextrahuje z textu informace o pohlaví.
		/// </summary>
		/// <param name="text">Text v němž se bude hledat označení pohlaví.</param>
		/// <returns>Sex případně NULL.</returns>
		public static Sex? GetSexEx(string text)
		{
			if (Strings.IsEmpty(text))
				return null;

			text = Strings.RemoveDiacritics(text).Trim();
			try
			{
				Sex? sex = Utils.ChangeType<Sex?>(text);
				if (sex.HasValue)
					return sex;
				return GetSex(text);
			}
			catch (ArgumentException)
			{
				return GetSex(text);
			}
		}

		/// <summary>
		/// Obecně extrahuje hodnotu kategorie (váhové kategorie) z text uloženého do DB.
		/// Kategorie je obsažena jako druhy formát [69&lt; ] nebo [do 69].
		/// </summary>
		/// <param name="text">Textový řetězec testovaný na obsah.</param>
		/// <returns>Hodnota kategorie nebo NULL.</returns>
		public static decimal? GetWeightClass(string text)
		{
			if (Strings.IsEmpty(text))
				return null;

			var match = rxWeightClass.Match(text);
			if (!match.Success)
				return null;

			decimal weightClass = Numbers.ParseDecimal(match.Groups["weight"].Value);
			var op = match.Groups["op"].Value;
			if (op == "-" || String.Compare(op, "do", true) == 0)
				return -weightClass;
			return weightClass;
		}
		/// <summary>
		/// Obecně extrahuje hodnotu denní doby z text uloženého do DB.
		/// </summary>
		/// <param name="text">Textový řetězec testovaný na obsah.</param>
		/// <returns>Hodnota denní doby nebo NULL.</returns>
		public static DayPart? GetDayPart(string text)
		{
			if (Strings.IsEmpty(text))
				return null;

			// Normalizace
			text = Strings.RemoveDiacritics(text);
			if (Strings.Contains(text, "dopol", true))
				return DayPart.Forenoon;
			if (Strings.Contains(text, "odpol", true))
				return DayPart.Afternoon;
			if (Strings.Contains(text, "vecer", true))
				return DayPart.Evening;

			return null;
		}

	}
}
