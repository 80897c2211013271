/*
 * Static helpers that read and write CMA calibration lookup tables as text files and build the
 * names and folders used for them. Read and Write open the file and hand the stream to the parser
 * or textizer. Import, TryImport and Export wrap them with different failure handling. The name
 * helpers strip repeated calibration extensions and fall back to the default base name when
 * nothing is left.
 */
using System;
using System.IO;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public static class CmaCalibrationTableIO
    {
        public const String N1272A = "N1272A";

        public const String EXTENSION = "pda-cap.cal";

        public static String DialogFilter
        {
            get
            {
                return String.Format("Capacitance Measurement Calibration Data File(*.{0})|*.{0}|All Files(*.*)|*.*", EXTENSION);
            }
        }

        public static String GetFileName(String filePath)
        {
            // Example: "C:\x\a.pda-cap.cal.pda-cap.cal" gives "a", while "C:\x\.pda-cap.cal" trims
            // to an empty string and returns N1272A.
            String s = TrimExtension(Path.GetFileName(filePath));
            if (!String.IsNullOrEmpty(s))
            {
                return s;
            }

            return GetDefaultFileName();
        }

        public static String GetFileNameWithExtension(String filePath)
        {
            // Path.ChangeExtension replaces only the text after the last dot, so "cal.v2" becomes
            // "cal.pda-cap.cal".
            return Path.ChangeExtension(GetFileName(filePath), EXTENSION);
        }

        public static CmaCalibrationLookupTable Read(String path)
        {
            Verify.NotNull(path);

            using (TextReader rd = File.OpenText(path))
            {
                CmaCalibrationTableParser parser = new CmaCalibrationTableParser(rd);

                CmaCalibrationLookupTable table = parser.Parse();

                return table;
            }
        }

        public static void Write(String path, CmaCalibrationLookupTable table)
        {
            Verify.NotNull(path);
            Verify.NotNull(table);

            using (TextWriter wr = File.CreateText(path))
            {
                CmaCalibrationTableTextizer writer = new CmaCalibrationTableTextizer(wr);
                writer.Textize(table);
            }
        }

        public static String TrimExtension(String path)
        {
            // EndsWith here is case-sensitive, so ".PDA-CAP.CAL" is left in place; the loop
            // removes every repeated copy of the suffix.
            String extension = ".pda-cap.cal";
            while (path.EndsWith(extension))
            {
                path = path.Remove(path.Length - extension.Length);
            }

            return path;
        }

        public static String TrimExcessExtension(String path)
        {
            path = TrimExtension(path);

            return Path.ChangeExtension(path, EXTENSION);
        }

        public static void Export(CmaCalibrationLookupTable table, String path)
        {
            Write(path, table);
        }

        public static Boolean TryImport(String path)
        {
            try
            {
                // The whole file is parsed only as a test and the table is discarded; any
                // exception, parse errors included, yields false.
                Read(path);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static CmaCalibrationLookupTable Import(String path)
        {
            try
            {
                return Read(path);
            }
            catch (IOException)
            {
                return new CmaCalibrationLookupTable();
            }
        }

        public static String GetDefaultDataFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
				Path.Combine("Agilent",
				Path.Combine("B1500",
				Path.Combine("EasyEXPERT", N1272A))));
        }

        public static String GetUserDataFolder()
        {
            String d = Path.Combine(CommonApplicationDataFolder(), "UserCalibrationData");
            // Creates the folder on first use, so the returned path exists when this returns.
            if (!Directory.Exists(d))
            {
                Directory.CreateDirectory(d);
            }
            return d;
        }

        public static String GetDefaultFileName()
        {
            return N1272A;
        }

        private static String GetDataFilePath(String dirName)
        {
            return Path.ChangeExtension(Path.Combine(dirName, GetDefaultFileName()), EXTENSION);
        }

        public static String GetDefaultDataFilePath()
        {
            return GetDataFilePath(GetDefaultDataFolder());
        }

        public static Boolean IsDefaultDataFilePath(String path)
        {
            // String.Equals is an ordinal, case-sensitive comparison, so a path that differs only
            // in letter case or separator style is not treated as the default.
            return path.Equals(GetDefaultDataFilePath());
        }

        public static String CommonApplicationDataFolder()
        {
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
				Path.Combine("Agilent",
				Path.Combine("EasyEXPERT",
				Path.Combine("User", "DeviceCapacitanceSelector"))));
        }
    }
}
