/*
 * Creates the translation engines by their ProgIDs and checks their results, along with the user
 * dictionaries of LVMultiHttp. The tests share the installed collection and the translation server
 * fixture. Each dictionary test removes and creates its own named dictionary, then removes it
 * again in a finally block. The expected translations follow the word list's word-by-word rules:
 * words keep their source order, and no space goes before closing punctuation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using LanroRel;
using Microsoft.VisualBasic;
using SelraNix;
using SelraNix.Interfaces;
using Xunit;

namespace Korya.Tests
{
    /// <summary>
    /// The engines (005) created by their ProgIDs, translating through the server stand-in, and
    /// LVMultiHttp's user dictionaries.
    /// </summary>
    [Collection("Installed")]
    public class EngineTests : IClassFixture<TranslationServerFixture>
    {
        private static ITranslationEngine3 Engine(string progId)
        {
            // The late-bound CreateObject resolves the ProgID the same way the add-ins do, so the
            // registration of each engine is tested too.
            return (ITranslationEngine3)Interaction.CreateObject(progId);
        }

        [Fact]
        public void JapaneseToEnglishUsesTheUserDictionaryOfThePreferences()
        {
            const string dict = "EngineTestGlossary.lpuje";
            var http = new LVMultiHttp();
            http.InitJE();
            // Removing first means CreateUserDictionary starts with no dictionary of that name,
            // even after an earlier run stopped partway.
            http.RemoveUserDictionary(dict);
            Assert.True(http.CreateUserDictionary(dict));
            try
            {
                ITranslationEngine3 engine = Engine("K28JETranslationEngine.TranslationEngine");
                Assert.Equal("today good weather is.", engine.Translate("今日は良い天気です。"));
                // Before the entry is added, the phrase is translated piece by piece, so "cat
                // robot" must not appear yet.
                Assert.DoesNotContain("cat robot", engine.Translate("猫型ロボットは良い。"));

                http.AddUDEntry("猫型ロボット", "cat robot", dict);
                var prefs = (ITranslationPreferences3)engine.GetDefaultPreferences();
                var helper = new TranslationPreferencesHelper(prefs);
                // The list mixes the new user dictionary with a system dictionary. The assertion
                // two lines down shows that only the user dictionary comes back from
                // GetMangledListOfUDs.
                helper.SetListOfMangledDictionaries(new List<string> { dict, "DalleTia J to E Dictionary.sdje" });
                engine.Preferences = prefs;
                Assert.Equal(new List<string> { dict }, helper.GetMangledListOfUDs());
                // StartsWith is used because only the dictionary phrase and the word after it are
                // pinned down.
                Assert.StartsWith("cat robot good", engine.Translate("猫型ロボットは良い。"));
            }
            finally
            {
                http.RemoveUserDictionary(dict);
            }
        }

        [Fact]
        public void AStyleSavedThroughIPersistStreamIsLoadedIntoANewEngine()
        {
            const string dict = "EngineTestStyle.lpuje";
            var http = new LVMultiHttp();
            http.InitJE();
            http.RemoveUserDictionary(dict);
            Assert.True(http.CreateUserDictionary(dict));
            try
            {
                http.AddUDEntry("猫型ロボット", "cat robot", dict);
                var style = (ITranslationPreferences3)Engine("K28JETranslationEngine.TranslationEngine").GetDefaultPreferences();
                new TranslationPreferencesHelper(style).SetListOfMangledDictionaries(new List<string> { dict, "DalleTia J to E Dictionary.sdje" });
                var stream = new MemoryIStream();
                ((IPersistStream)style).Save(stream, true);
                // IsDirty follows the COM convention: 1 (S_FALSE) means "not dirty", and Save with
                // clearDirty set to true should leave it that way.
                Assert.Equal(1, ((IPersistStream)style).IsDirty());

                ITranslationEngine3 engine = Engine("K28JETranslationEngine.TranslationEngine");
                object prefs = engine.GetDefaultPreferences();
                // Save left the position at the end. Position is set on the MemoryStream directly
                // because the IStream Seek of this class throws.
                stream.Position = 0;
                ((IPersistStream)prefs).Load(stream);
                engine.Preferences = prefs;
                Assert.StartsWith("cat robot good", engine.Translate("猫型ロボットは良い。"));
            }
            finally
            {
                http.RemoveUserDictionary(dict);
            }
        }

        /// <summary>
        /// The stream RegistryHelper hands to IPersistStream (CreateStreamOnHGlobal on Windows), in memory.
        /// </summary>
        private sealed class MemoryIStream : MemoryStream, IStream
        {
            /// <summary>
            /// Reads into pv from offset 0 and reports the count read through pcbRead, unless
            /// pcbRead is null. At the end of the data the count is 0.
            /// </summary>
            public void Read(byte[] pv, int cb, IntPtr pcbRead) { int n = base.Read(pv, 0, cb); if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, n); }
            public void Write(byte[] pv, int cb, IntPtr pcbWritten) { base.Write(pv, 0, cb); if (pcbWritten != IntPtr.Zero) Marshal.WriteInt32(pcbWritten, cb); }
            /// <summary>
            /// These members throw, so a Save or Load that calls Seek, Stat, Clone or the others
            /// fails the test instead of going unnoticed.
            /// </summary>
            public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition) => throw new NotSupportedException();
            public void SetSize(long libNewSize) => throw new NotSupportedException();
            public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) => throw new NotSupportedException();
            public void Commit(int grfCommitFlags) { }
            public void Revert() => throw new NotSupportedException();
            public void LockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();
            public void UnlockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();
            public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag) => throw new NotSupportedException();
            public void Clone(out IStream ppstm) => throw new NotSupportedException();
        }

        [Fact]
        public void EnglishToJapaneseAndArgosPairsReachTheServer()
        {
            // Each ProgID selects a language pair and so a server API. The Japanese result keeps
            // the English word order, and the Chinese and French results show the Argos path.
            Assert.Equal("今日天気です良い。", Engine("K28EJTranslationEngine.TranslationEngine").Translate("today the weather is good."));
            Assert.Equal("你好世界。", Engine("K28ECsTranslationEngine.TranslationEngine").Translate("hello world."));
            Assert.Equal("bonjour monde.", Engine("K28EFTranslationEngine.TranslationEngine").Translate("hello world."));
        }

        [Fact]
        public void StatusPollsKeepNoConnectionsOpenAndAMessageToAWorkerWithNoPipeReturns()
        {
            var http = new LVMultiHttp();
            // Open descriptors are counted from /proc/self/fd, so this test relies on a
            // Linux-style procfs.
            int openFiles = Directory.GetFiles("/proc/self/fd").Length;
            for (int i = 0; i < 20; i++)
            {
                Assert.True(http.GetEngineStatus().GetAwaiter().GetResult());
            }
            // After 20 polls, at most 5 more descriptors may stay open. Each poll must therefore
            // release its connection instead of keeping one per call.
            Assert.InRange(Directory.GetFiles("/proc/self/fd").Length - openFiles, int.MinValue, 5);

            // No worker serves the pipe here.
            Task<Exception> send = Task.Run(() => Record.Exception(() => new PipeClientHelper("StartNMT")));
            // Record.Exception lets the task finish whether or not the constructor throws. The
            // assertion checks only that it returns within 20 seconds instead of blocking.
            Assert.True(send.Wait(TimeSpan.FromSeconds(20)));
        }

        [Fact]
        public void UserDictionaryEntriesAreAddedUpdatedImportedExportedAndDeleted()
        {
            const string dict = "EngineTestEntries.lpuje";
            var http = new LVMultiHttp();
            http.InitJE();
            http.RemoveUserDictionary(dict);
            Assert.True(http.CreateUserDictionary(dict));
            try
            {
                http.AddUDEntry("青い鳥", "bluebird", dict);
                // Imported text has one entry per line, with the source and target split by a tab
                // and lines ending in CRLF.
                http.ImportEntries(dict, "東京特許\tTokyo Patent\r\n赤い花\tred flower");
                http.UpdateEntry("青い鳥", "bluebird", "青い鳥", "blue bird", dict);
                // Adding a key that already exists replaces its translation, as the export
                // assertion for "Tokyo Patent Office" shows.
                http.AddUDEntry("東京特許", "Tokyo Patent Office", dict);
                http.DeleteUDEntry("赤い花", "red flower", dict);
                string export = http.DoExport(dict);
                Assert.Contains("青い鳥\tblue bird", export);
                Assert.Contains("東京特許\tTokyo Patent Office", export);
                Assert.DoesNotContain("赤い花", export);

                var entries = new Dictionary<string, string>();
                // The map is filled through the ref parameter. The result reports whether the
                // dictionary could be opened.
                Assert.True(http.OpenLookupAll(dict, ref entries));
                Assert.Equal("blue bird", entries["青い鳥"]);
                Assert.False(entries.ContainsKey("赤い花"));
            }
            finally
            {
                http.RemoveUserDictionary(dict);
            }
            // Once the dictionary is removed, exporting it gives an empty string rather than
            // throwing.
            Assert.Equal(string.Empty, http.DoExport(dict));
        }
    }
}
