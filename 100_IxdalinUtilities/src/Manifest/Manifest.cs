using System;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;

namespace Ixdalin.Utilities.Manifest
{
	/// <summary>
	/// Manager class for manifest files
	/// </summary>
	public class Manifest
	{
		/// <summary>
		/// No manifest flags are set
		/// </summary>
		public const long MNFST_NO_FLAGS = 0x00000000L;

		/// <summary>
		/// The target for search pattern is a file
		/// </summary>
		public const long MNFST_MANIFEST_FILE_IS_TARGET = 0x00000001L;

		/// <summary>
		/// Files in the target directory unique to that directory
		/// </summary>
		public const long MNFST_EXTRA_FILES_ONLY = 0x00000002L;

		/// <summary>
		/// Only consider files with earlier timestamps
		/// </summary>
		public const long MNFST_EARLIER_FILES = 0x00000004L;
		
		/// <summary>
		/// Only consider files with later timestamps
		/// </summary>
		public const long MNFST_LATER_FILES = 0x00000008L;

		/// <summary>
		/// Bit mask to filter for an exact timestamp match of the pattern
		/// </summary>
		public const long MNFST_TIME_MASK = MNFST_EARLIER_FILES + MNFST_LATER_FILES;
		
		/// <summary>
		/// Only consider files that have been verified
		/// </summary>
		public const long MNFST_VERIFIED_FILES = 0x00000010L;

		/// <summary>
		/// Only consider files that have not been verified
		/// </summary>
		public const long MNFST_UNVERIFIED_FILES = 0x00000020L;

		/// <summary>
		/// Bit mask to filter for an exact audit status match of the pattern
		/// </summary>
		public const long MNFST_VERIFIED_MASK = MNFST_VERIFIED_FILES + MNFST_UNVERIFIED_FILES;

		/// <summary>
		/// Bit mask to return only the search flags from the flags union
		/// </summary>
		private const long MNFST_SET_PATTERN_MASK = 0x3FL;

		/// <summary>
		/// Set9t flasg indicating that user ran verification
		/// </summary>
		private const long MNFST_RAN_VERIFY = 0x40L;
		
		/// <summary>
		/// Set to flasg indicating that user called GetFirst
		/// </summary>
		private const long MNFST_RAN_GET_FIRST = 0x80L;

		/// <summary>
		/// Low six bits hold the search pattern set by SetSearchPattern; bit 0x40 marks a finished
		/// verify and 0x80 a successful GetFirst.
		/// </summary>
		private long m_PatternFlags;
		private string m_PatternFilename;
		private DateTime m_PatternTime;
		private string m_ManifestFileChecksum;
		private List<ManifestData> m_FileManifestItems;
		private List<ManifestData> m_DirManifestItems;
		/// <summary>
		/// Index of the last match returned; searches resume at the next entry. -1 restarts from
		/// the beginning.
		/// </summary>
		private int m_LastFoundDataIndex;

		#region Properties

		public string ManifestChecksum
		{
			get
			{
				return m_ManifestFileChecksum;
			}
		}

		public List<ManifestData> FileManifestItems
		{
			get
			{
				return m_FileManifestItems;
			}
		}

		public List<ManifestData> DirManifestItems
		{
			get
			{
				return m_DirManifestItems;
			}
		}

		#endregion
		#region Methods

		/// <summary>
		/// Writes the manifest into the scanned folder itself; CreateManifest leaves out the
		/// manifest file so it never lists itself.
		/// </summary>
		public void MakeManifest(string directory)
		{
			List<ManifestData> map = CreateManifest(directory);
			// Clears the verify flag, so a search pattern cannot be set until VerifyManifest runs
			// again.
			m_PatternFlags = MNFST_NO_FLAGS;

			StreamWriter writer = new StreamWriter(Path.Combine(directory,PanelPaths.ManifestFilename), false);
			MakeManifest(map, writer);
			writer.Flush();
			writer.Close();

			// This aggregate checksum is built from the scanned list, not read back from the
			// written file.
			m_ManifestFileChecksum = CalculateChecksum(map);
		}

		public static void MakeManifest(List<ManifestData> map, StreamWriter writer)
		{
			foreach (ManifestData data in map)
			{
				// Line layout is "name checksum seconds"; LoadManifest splits on the last two
				// spaces, so names may hold spaces but the checksum and time must not.
				writer.WriteLine(string.Format("{0} {1} {2}", data.Filename, data.Checksum, ConvertToUtcTime(data.Time)));
			}
		}

		/// <summary>
		/// True only when both lists have the same count and every manifest entry matches a folder
		/// file by name, ignoring case, with an equal checksum. Age is marked on matched pairs
		/// whether or not checksums agree.
		/// </summary>
		public bool VerifyManifest(string directory, StreamReader manifestStream)
		{
			bool returnValue = false;

			m_DirManifestItems = CreateManifest(directory);
			m_FileManifestItems = LoadManifest(manifestStream);
			// Replaces all earlier flags, including any search pattern and the GetFirst mark.
			m_PatternFlags = MNFST_RAN_VERIFY;
			// A count mismatch already fails the result, but the loop still runs to mark entries
			// for later searches.
			returnValue = (m_FileManifestItems.Count == m_DirManifestItems.Count);

			foreach (ManifestData fileManifestData in m_FileManifestItems)
			{
				ManifestData dirManifestData = m_DirManifestItems.Find(delegate(ManifestData data)
				 {
					 return data.Filename.Equals(fileManifestData.Filename, StringComparison.InvariantCultureIgnoreCase);
				 });

				if (dirManifestData != null)
				{
					if (fileManifestData.Checksum == dirManifestData.Checksum)
					{
						fileManifestData.IsVerified = true;
						dirManifestData.IsVerified = true;
					}
					else
					{
						returnValue = false;
					}

					// Times loaded from the manifest carry whole seconds only, so the folder time
					// is cut to whole seconds the same way before comparing.
					DateTime dirTime = ConvertFromUtcTime(ConvertToUtcTime(dirManifestData.Time));
					if (fileManifestData.Time == dirTime)
					{
						fileManifestData.AgeType = AgeTypes.Same;
						dirManifestData.AgeType = AgeTypes.Same;
					}
					else if (fileManifestData.Time < dirTime)
					{
						fileManifestData.AgeType = AgeTypes.Older;
						dirManifestData.AgeType = AgeTypes.Newer;
					}
					else
					{
						fileManifestData.AgeType = AgeTypes.Newer;
						dirManifestData.AgeType = AgeTypes.Older;
					}
				}
				else
				{
					returnValue = false;
				}
		    }

			return returnValue;
		}

		public void SetSearchPattern(string name, DateTime time, long flags)
		{
			// Requires a prior VerifyManifest, since searches rely on IsVerified and AgeType set
			// there.
			if((m_PatternFlags & MNFST_RAN_VERIFY) == MNFST_RAN_VERIFY)
		 	{
				m_PatternFilename = name;
				m_PatternTime = time;

				// Caller flags are trimmed to the six pattern bits so they cannot set or clear the
				// verify or GetFirst marks.
				flags = flags & MNFST_SET_PATTERN_MASK;
				m_PatternFlags = m_PatternFlags & ~MNFST_SET_PATTERN_MASK;

				m_PatternFlags = m_PatternFlags | flags;
				// A new pattern restarts the scan, but GetNext still needs a successful GetFirst.
				m_LastFoundDataIndex = -1;
			}
			else
			{
				throw new Exception("Cannot set search pattern. Manifest needs to be verified first.");
			}
		}

		public ManifestData GetFirst()
		{
			ManifestData nextData = null;
			m_LastFoundDataIndex = -1;

			// MNFST_MANIFEST_FILE_IS_TARGET picks which list is scanned; the other becomes the
			// reference for the extra-files check.
			if ((m_PatternFlags & MNFST_MANIFEST_FILE_IS_TARGET) == MNFST_MANIFEST_FILE_IS_TARGET)
			{
				nextData = SearchManifest(m_FileManifestItems, m_DirManifestItems);
			}
			else
			{
				nextData = SearchManifest(m_DirManifestItems, m_FileManifestItems);
			}

			if ((nextData != null))
			{
				// GetNext returns null until a GetFirst has found something.
				m_PatternFlags = m_PatternFlags | MNFST_RAN_GET_FIRST;
			}

			return nextData;
		}

		public ManifestData GetNext()
		{
			ManifestData nextData = null;

			if ((m_PatternFlags & MNFST_RAN_GET_FIRST) == MNFST_RAN_GET_FIRST)
			{
				if ((m_PatternFlags & MNFST_MANIFEST_FILE_IS_TARGET) == MNFST_MANIFEST_FILE_IS_TARGET)
				{
					nextData = SearchManifest(m_FileManifestItems, m_DirManifestItems);
				}
				else
				{
					nextData = SearchManifest(m_DirManifestItems, m_FileManifestItems);
				}
			}

			return nextData;
		}

		public static List<ManifestData> CreateManifest(string directory)
		{
			List<ManifestData> map = new List<ManifestData>();
			DirectoryInfo dInfo = new DirectoryInfo(directory);

			if (dInfo.Exists)
			{
				foreach (FileInfo fInfo in dInfo.GetFiles())
				{
					// The manifest file is skipped by case-insensitive name so it never checksums
					// itself.
					if (!fInfo.Name.Equals(PanelPaths.ManifestFilename, StringComparison.InvariantCultureIgnoreCase))
					{
						// Only top-level files are listed; subfolders are not scanned.
						map.Add(new ManifestData(fInfo.Name, CalculateChecksum(fInfo.FullName), fInfo.LastWriteTime));
					}
				}
			}

			return map;
		}

		public static string CalculateChecksum(string fileName)
		{
			FileInfo fInfo = new FileInfo(fileName);
			FileStream fStream = fInfo.OpenRead();

			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] hash = md5.ComputeHash(fStream);
			fStream.Close();

			StringBuilder str = new StringBuilder();
			foreach (byte x in hash)
			{
				// Each byte becomes two lowercase hex digits, so a 16-byte MD5 gives a
				// 32-character string.
				str.Append(x.ToString("x2").ToLower());
			}
			return str.ToString();
		}

		public static string CalculateChecksum(List<byte> bytes)
		{
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] hash = md5.ComputeHash(bytes.ToArray());

			StringBuilder str = new StringBuilder();
			foreach (byte x in hash)
			{
				str.Append(x.ToString("x2").ToLower());
			}

			return str.ToString();
		}

		/// <summary>
		/// Aggregate checksum: per-file checksums joined in ordinal name order and hashed again, so
		/// the result does not depend on list order.
		/// </summary>
		public static string CalculateChecksum(List<ManifestData> map)
		{
			string[] files = new string[map.Count];
			Dictionary<string, ManifestData> dic = new Dictionary<string, ManifestData>();
			for (int i = 0; i < map.Count; i++)
			{
				files[i] = map[i].Filename;
				// Dictionary.Add throws on duplicate file names.
				dic.Add(map[i].Filename, map[i]);
			}
			Array.Sort(files, StringComparer.Ordinal);

			List<byte> md5ByteArray = new List<byte>();

			foreach (string file in files)
			{
				// Files whose names contain "ixdalin_logo" (case-sensitive) do not count toward
				// the aggregate.
				if (!file.Contains("ixdalin_logo"))
				{
						md5ByteArray.AddRange(Encoding.UTF8.GetBytes(dic[file].Checksum));				
				}
			}

			return CalculateChecksum(md5ByteArray);
		}

		private static DateTime m_UtcStartTime = new DateTime(1970, 1, 1);

		/// <summary>
		/// Converts a date time to a UTC timestamp
		/// </summary>
		/// <param name="timeStamp">Timestamp to convert</param>
		private static string ConvertToUtcTime(DateTime timeStamp)
		{
			// Whole seconds since 1970-01-01 UTC; the fraction is cut off, e.g. 1.9 s after the
			// epoch gives "1". The int cast overflows for times after 2038.
			return ((int) timeStamp.ToUniversalTime().Subtract(Manifest.m_UtcStartTime).TotalSeconds).ToString();
		}

		/// <summary>
		/// Converts a UTC timestamp to a local date time 
		/// </summary>
		/// <param name="utcTime">UTC timestamp to convert</param>
		private static DateTime ConvertFromUtcTime(string utcTime)
		{
			// double.Parse uses the current culture.
			return m_UtcStartTime.AddSeconds(double.Parse(utcTime)).ToLocalTime();
		}

		public static List<ManifestData> LoadManifest(string manifestPath)
		{
			List<ManifestData> returnData = new List<ManifestData>();
			string manifestFilePath = System.IO.Path.Combine(manifestPath, PanelPaths.ManifestFilename);

			if (File.Exists(manifestFilePath))
			{
				StreamReader reader = new StreamReader(manifestFilePath);
				returnData = LoadManifest(reader);
				reader.Close();
			}

			return returnData;
		}

		public static List<ManifestData> LoadManifest(StreamReader manifestStream)
		{
			List<ManifestData> returnData = new List<ManifestData>();

			if (manifestStream != null)
			{
				// Rewinds so the whole stream is read even if it was read before; the stream must
				// be seekable.
				manifestStream.BaseStream.Position = 0;

				while (!manifestStream.EndOfStream)
				{            
					string[] fields = manifestStream.ReadLine().Split(' ');
					// Lines with fewer than three space-separated fields are skipped silently.
					if (fields.Length >= 3)
					{
						// All fields but the last two rejoin as the name, e.g. "my file.txt abc
						// 100" gives name "my file.txt".
						string fileName = string.Join(" ", fields, 0, fields.Length - 2);
						string checksum = fields[fields.Length - 2];
						DateTime timestamp = ConvertFromUtcTime(fields[fields.Length - 1]);

						if (!fileName.ToLower().Equals(PanelPaths.ManifestFilename.ToLower()))
						{
							returnData.Add(new ManifestData(fileName, checksum, timestamp));
						}
					}
				}
			}

			return returnData;
		}

		private ManifestData SearchManifest(List<ManifestData> targetMap, List<ManifestData> referenceMap)
		{
			bool match = false;
			ManifestData entry = null;

			// Scans on from the last found entry, so repeated calls walk through the matches in
			// list order.
			for (int i = m_LastFoundDataIndex + 1; i <= targetMap.Count - 1; i++)
			{
				entry = targetMap[i];

				// The pattern is used as a regex anchored on both ends, so "." matches any
				// character; a plain name with regex characters must be escaped by the caller.
				if (System.Text.RegularExpressions.Regex.Match(entry.Filename, string.Format("^{0}$", m_PatternFilename), System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success)
				{		
					// Earlier alone means older, later alone means newer, both means same time. A
					// default DateTime pattern time compares AgeType from verification instead of
					// the given time.
					switch (m_PatternFlags & MNFST_TIME_MASK)
					{
						case MNFST_EARLIER_FILES:
							if (m_PatternTime != new DateTime(0))
							{
								match = (entry.Time < m_PatternTime);
							}
							else
							{
								match = (entry.AgeType == AgeTypes.Older);
							}

							break;

						case MNFST_LATER_FILES:
							if (m_PatternTime != new DateTime(0))
							{
								match = (entry.Time > m_PatternTime);
							}
							else
							{
								match = (entry.AgeType == AgeTypes.Newer);
							}

							break;

						case MNFST_TIME_MASK:
							if (m_PatternTime != new DateTime(0))
							{
								match = (entry.Time == m_PatternTime);
							}
							else
							{
								match = (entry.AgeType == AgeTypes.Same);
							}
							
							break;

						default:
							match = true;
							break;
					}

					if (match)
					{
						//The requirement here is to create a list of files unique to the manifest or the directory
						//if only one list is used the process becomes very expensive
						if ((m_PatternFlags & MNFST_EXTRA_FILES_ONLY) == MNFST_EXTRA_FILES_ONLY)
						{
							match = (referenceMap.Find(delegate(ManifestData d)
							{
								return d.Filename.Equals(entry.Filename, StringComparison.InvariantCultureIgnoreCase);
							}) == null);
						}
						else
						{
							switch (m_PatternFlags & MNFST_VERIFIED_MASK)
							{
								case MNFST_VERIFIED_FILES:
									match = entry.IsVerified;
									break;

								case MNFST_UNVERIFIED_FILES:
									match = !entry.IsVerified;
									break;

								default:
									match = true;
									break;
							}
						}
					}
				}

				// match keeps its value from an earlier entry when the name does not match, so a
				// non-matching entry after a match can be returned too.
				if (match)
				{
					m_LastFoundDataIndex = i;
					return entry;
				}
			}

			return null;
		}

		#endregion
	}
}
