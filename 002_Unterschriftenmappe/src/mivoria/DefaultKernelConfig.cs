/*
 * Copies certificate and key files bundled in the app package into the app data directory, then
 * builds a connector configuration whose directory paths point at those files. The static
 * constructor runs the async copy synchronously before the type is first used. That copy creates
 * ClientKeys/Trust, ClientKeys/id with one subfolder per source name, and ClientKeys/Store/Certs,
 * filling them from the package folders Assets, Assets_<source> and Keys. Files already on disk
 * are left unchanged. The parameterless constructor points the config at the ClientKeys folders,
 * while the two-argument constructor points at Assets folders under the app data directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace mivoria
{
    public sealed class DefaultKernelConfig
    {
        /// <summary>
        /// Read from the package's Assets folder and written to ClientKeys/Trust; each name must
        /// exist in the package, because a failed open in that loop is not caught there and ends
        /// the whole copy, skipping the client key files too.
        /// </summary>
        private static readonly String[] sTrustCerts = {
                "ret.bin",
                "rkf.bin",
                "rtc.bin",
                "rzd.bin",
                "rsd.bin",
                "arc.bin",
                "rdc.bin",
                "ret.crt",
                "rkf.crt",
                "rtc.crt",
                "rzd.crt",
                "rsd.crt",
                "arc.crt",
                "rdc.crt",
                "trust15.bin",
                "trust16.bin",
                "trust17.bin",
                "trust18.bin",
                "trust19.bin",
                "trust20.bin",
                "trust21.bin",
                "trust22.bin"
        };
        /// <summary>
        /// Read from the package's Keys folder and written straight into ClientKeys/id, next to the
        /// per-source subfolders.
        /// </summary>
        private static readonly String[] sClientKeyFiles = {
                "eccna_pub.bin",
                "eccna_pub.key"
        };
        private static readonly String[] sClientCertCAFilesCommon = {
                "backup2048.bin",
                "backup2048.crt"
        };
        private static readonly String[] sClientCertCAFilesDemobank = {
                "rkc_nepumuk-prod2019.bin"
        };
        private static readonly String[] sClientCertCAFilesSource3 = {
                "ca_source3_01.bin",
                "ca_source3_02.bin",
                "ca_source3_03.bin",
                "ca_source3_04.bin",
                "ca_source3_05.bin",
                "ca_source3_06.bin",
                "ca_source3_07.bin",
                "ca_source3_08.bin",
                "ca_source3_09.bin",
                "ca_source3_10.bin",
                "ca_source3_11.bin",
                "ca_source3_12.bin",
                "ca_source3_13.bin"
        };
        private static readonly String[] sClientCertCAFilesSource4 = {
                "ca_source4.bin"
        };
        private static readonly String[] sClientCertCAFilesTest = {
                "rkc_nepumuk-test2018.bin"
        };
        private static readonly String[] sClientCertCAFilesTest2K = {
                "rkc_nepumuk-test2018.bin"
        };
        private static readonly String[] sClientCertCAFilesSource7 = {
                "ca_source7.bin"
        };
        private static readonly String[] sClientCertCAFilesSource8 = {
                "ca_source8.bin"
        };
        private static readonly String[] sClientCertCAFilesSource9 = {
                "ca_source9.bin"
        };
        /// <summary>
        /// Maps each source name to the files copied into ClientKeys/id/&lt;source&gt;; its keys
        /// must cover every name in the local list in InitializeAssetsAsync, since the indexer
        /// throws KeyNotFoundException outside the per-file try. Two keys map to arrays holding the
        /// same file name, so that file lands in two folders.
        /// </summary>
        private static readonly Dictionary<String, String[]> sClientCertCAFiles = new Dictionary<string, string[]>
        {
            {"common", sClientCertCAFilesCommon},
            {"demobank", sClientCertCAFilesDemobank},
            {"source3", sClientCertCAFilesSource3},
            {"source4", sClientCertCAFilesSource4},
            {"www.staging-host.example", sClientCertCAFilesTest},
            {"www.staging-host.example2K", sClientCertCAFilesTest2K},
            {"source7", sClientCertCAFilesSource7},
            {"source8", sClientCertCAFilesSource8},
            {"source9", sClientCertCAFilesSource9}
        };
        private static readonly String sCacheDir = FileSystem.AppDataDirectory;
        /// <summary>
        /// Set once by whichever instance constructor runs and exposed read-only through
        /// KernelConfig.
        /// </summary>
        private readonly CFConnectorConfigKernel m_oConnectorConfig;
        /// <summary>
        /// Awaits each package open in turn, so files are copied one after another in a fixed
        /// order: per-source CA files, then trust files, then client key files; Store/Certs is only
        /// created here, and nothing is copied into it.
        /// </summary>
        private static async Task InitializeAssetsAsync()
        {
            var oFromTrustDir    = "Assets";
            var oTrustDirParts   = new String[] { FileSystem.AppDataDirectory, "ClientKeys", "Trust" };
            var oTrustDir        = Path.Combine(oTrustDirParts);
            Directory.CreateDirectory(oTrustDir);
            var oServerCertParts = new String[] { FileSystem.AppDataDirectory, "ClientKeys", "id" };
            var oServerCertDir   = Path.Combine(oServerCertParts);
            Directory.CreateDirectory(oServerCertDir);
            var oCertSources     = new String[] {
                "common",
                "demobank",
                "source3",
                "source4",
                "www.staging-host.example",
                "www.staging-host.example2K",
                "source7",
                "source8",
                "source9"
            };

            foreach (var sCertSourceAct in oCertSources)
            {
                // CreateDirectory returns the folder even if it exists, and its ToString yields
                // the combined path used as the copy target.
                var oCertSourceDir = Directory.CreateDirectory(Path.Combine(oServerCertDir, sCertSourceAct));
                var oCAFiles = sClientCertCAFiles[sCertSourceAct];
                foreach (var sCAFile in oCAFiles)
                {
                    // A file missing from one source's package folder is swallowed, so the
                    // remaining files and sources are still copied.
                    try
                    {
                        var oCAStream = await FileSystem.OpenAppPackageFileAsync(Path.Combine("Assets_" + sCertSourceAct, sCAFile));
                        CopyToFile(oCAStream, oCertSourceDir.ToString(), sCAFile);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            var oStoreDirParts = new String[] { FileSystem.AppDataDirectory, "ClientKeys", "Store", "Certs" };
            var oStoreDir      = Path.Combine(oStoreDirParts);
            Directory.CreateDirectory(oStoreDir);

            foreach (var sTrustCert in sTrustCerts)
            {
                using (var oCert = await FileSystem.OpenAppPackageFileAsync(Path.Combine(oFromTrustDir, sTrustCert)))
                {
                    CopyToFile(oCert, oTrustDir, sTrustCert);
                }
            }

            foreach (var sClientKeyFile in sClientKeyFiles)
            {
                using (var oKey = await FileSystem.OpenAppPackageFileAsync(Path.Combine("Keys", sClientKeyFile)))
                {
                    CopyToFile(oKey, oServerCertDir, sClientKeyFile);
                }
            }
        }
        /// <summary>
        /// Blocks on the async copy so the files are on disk before any constructor hands out the
        /// paths; an exception, such as a missing trust file, is traced and type initialization
        /// still succeeds with whatever was copied so far.
        /// </summary>
        static DefaultKernelConfig()
        {
            try
            {
                InitializeAssetsAsync().GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                UMappe.Diagnostics.Trace.TraceError(e);
            }
        }
        /// <summary>
        /// Streams the input into directory/fileName only when no file of that name exists, so an
        /// existing copy is never overwritten, even by a changed packaged file. Disposing the
        /// BinaryReader also closes istream, but only on that path; when the file already exists
        /// the stream stays open for the caller. Any IO error is swallowed.
        /// </summary>
        private static void CopyToFile(Stream istream, String directory, String fileName)
        {
            try
            {
                String filePath = Path.Combine(directory, fileName);
                if (!File.Exists(filePath))
                {
                  using (BinaryReader reader = new BinaryReader(istream))
                  {
                    using (BinaryWriter writer = new BinaryWriter(new FileStream(filePath, FileMode.Create)))
                    {
                      var buffer = new byte[2048];
                      int read;
                      // Read returns 0 at end of stream and ends the loop; writing only 'read'
                      // bytes keeps stale buffer contents from a longer earlier read out of the
                      // file.
                      while ((read = reader.Read(buffer, 0, buffer.Length)) > 0)
                      {
                        writer.Write(buffer, 0, read);
                      }
                    }
                  }
                }
            }
            catch (Exception)
            {
            }
        }
        public CFConnectorConfigKernel KernelConfig => this.m_oConnectorConfig;
        /// <summary>
        /// Uses the same ClientKeys/Trust and ClientKeys/id folders that the static copy fills,
        /// plus ClientKeys/Log, which the copy does not create.
        /// </summary>
        public DefaultKernelConfig()
        {
            String sProductName = "nexxt.mobile"; // don't change this
            String sProductVersion = "5.0.0 r1.0.0.0"; // don't change format!
            String sCacheDir      = Xamarin.Essentials.FileSystem.AppDataDirectory;
            String sTrustCertDir  = Path.Combine(sCacheDir,"ClientKeys","Trust");
            String sCertDBDir     = Path.Combine(sCacheDir,"ClientKeys","id");
            String sLogDir        = Path.Combine(sCacheDir, "ClientKeys", "Log");

            // Each path gets a trailing separator, e.g. <appdata>/ClientKeys/Trust becomes
            // <appdata>/ClientKeys/Trust/, and is passed to the connector config in that form.
            sTrustCertDir = sTrustCertDir + Path.DirectorySeparatorChar;
            sCertDBDir    = sCertDBDir + Path.DirectorySeparatorChar;
            sLogDir       = sLogDir + Path.DirectorySeparatorChar;

            this.m_oConnectorConfig = new CFConnectorConfigKernel(sProductName, sProductVersion, sCacheDir, sTrustCertDir, sCertDBDir, sLogDir)
            {
                TraceProtocolEnabled = false
            };
        }
        /// <summary>
        /// Takes the product name and version from the caller instead of the fixed values, and
        /// points at Assets/Trust, Assets/id and Assets/Log under the app data directory, which the
        /// static copy does not write to.
        /// </summary>
        public DefaultKernelConfig(String sProductName, String sProductVersion)
        {
            String sCachedDir = Xamarin.Essentials.FileSystem.AppDataDirectory;
            String sTrustCertDir = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "Assets", "Trust");
            String sCertDBDir = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "Assets", "id");
            String sLogDir = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "Assets", "Log");

            // Same trailing-separator form as in the parameterless constructor.
            sTrustCertDir = sTrustCertDir + Path.DirectorySeparatorChar;
            sCertDBDir = sCertDBDir + Path.DirectorySeparatorChar;
            sLogDir = sLogDir + Path.DirectorySeparatorChar;

            this.m_oConnectorConfig = new CFConnectorConfigKernel(sProductName, sProductVersion, sCachedDir, sTrustCertDir, sCertDBDir, sLogDir)
            {
                TraceProtocolEnabled = false
            };
        }
    }
}
