/*
 * Gives typed access to images kept in the assembly's embedded resource table Privibex.Eusdoni.
 * One ResourceManager, made on first use and held in a static field, serves every property. Each
 * property asks it for the entry whose key is the property's own name and casts the result to
 * Image.
 */
using System.Drawing;

namespace Privibex {
    /// <summary>
    ///   The menu and toolbar images, read from the embedded table Privibex.Eusdoni.
    /// </summary>
    internal static class Eusdoni {

        /// <summary>
        /// Stays null until ResourceManager is first read; all properties go through that getter
        /// rather than this field.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built once and then reused, so the embedded table is located only
                // on the first lookup.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name has to match the embedded resource's name; if it does not,
                    // GetObject throws MissingManifestResourceException on the first lookup rather
                    // than here.
                    resourceMan = new global::System.Resources.ResourceManager("Privibex.Eusdoni", typeof(Eusdoni).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Image AbortTest {
            // GetObject looks the key up for the current UI culture and falls back to the neutral
            // resources. A missing key yields null, which the cast passes through, while an entry
            // of another type makes the cast throw.
            get { return (Image)ResourceManager.GetObject("AbortTest"); }
        }

        internal static Image Chart {
            get { return (Image)ResourceManager.GetObject("Chart"); }
        }

        internal static Image EditCopy {
            get { return (Image)ResourceManager.GetObject("EditCopy"); }
        }

        internal static Image EditCut {
            get { return (Image)ResourceManager.GetObject("EditCut"); }
        }

        internal static Image EditDelete {
            get { return (Image)ResourceManager.GetObject("EditDelete"); }
        }

        internal static Image EditDeleteAll {
            get { return (Image)ResourceManager.GetObject("EditDeleteAll"); }
        }

        internal static Image EditPaste {
            get { return (Image)ResourceManager.GetObject("EditPaste"); }
        }

        internal static Image EditPrint {
            get { return (Image)ResourceManager.GetObject("EditPrint"); }
        }

        internal static Image EditSave {
            get { return (Image)ResourceManager.GetObject("EditSave"); }
        }

        internal static Image FileNew {
            get { return (Image)ResourceManager.GetObject("FileNew"); }
        }

        internal static Image FileOpen {
            get { return (Image)ResourceManager.GetObject("FileOpen"); }
        }

        internal static Image Help {
            get { return (Image)ResourceManager.GetObject("Help"); }
        }

        internal static Image HelpIndex {
            get { return (Image)ResourceManager.GetObject("HelpIndex"); }
        }

        internal static Image MoveDown {
            get { return (Image)ResourceManager.GetObject("MoveDown"); }
        }

        internal static Image MoveUp {
            get { return (Image)ResourceManager.GetObject("MoveUp"); }
        }

        internal static Image PageSetup {
            get { return (Image)ResourceManager.GetObject("PageSetup"); }
        }

        internal static Image Properties {
            get { return (Image)ResourceManager.GetObject("Properties"); }
        }

        internal static Image Quotes {
            get { return (Image)ResourceManager.GetObject("Quotes"); }
        }

        internal static Image Redo {
            get { return (Image)ResourceManager.GetObject("Redo"); }
        }

        internal static Image ReplaceText {
            get { return (Image)ResourceManager.GetObject("ReplaceText"); }
        }

        internal static Image Search {
            get { return (Image)ResourceManager.GetObject("Search"); }
        }

        internal static Image StartTest {
            get { return (Image)ResourceManager.GetObject("StartTest"); }
        }

        /// <summary>
        /// The key is the property name exactly as written, so the two must be changed together.
        /// </summary>
        internal static Image TestResuts {
            get { return (Image)ResourceManager.GetObject("TestResuts"); }
        }

        internal static Image TileWindowsHorizontally {
            get { return (Image)ResourceManager.GetObject("TileWindowsHorizontally"); }
        }

        internal static Image TileWindowsOverlapping {
            get { return (Image)ResourceManager.GetObject("TileWindowsOverlapping"); }
        }

        internal static Image TileWindowsVertically {
            get { return (Image)ResourceManager.GetObject("TileWindowsVertically"); }
        }

        internal static Image TradingSystem {
            get { return (Image)ResourceManager.GetObject("TradingSystem"); }
        }

        internal static Image Undo {
            get { return (Image)ResourceManager.GetObject("Undo"); }
        }

        internal static Image ViewGlobalItems {
            get { return (Image)ResourceManager.GetObject("ViewGlobalItems"); }
        }

        /// <summary>
        /// Like every property above, this does a new lookup on each read instead of keeping the
        /// image in a field of this class.
        /// </summary>
        internal static Image ViewSecurities {
            get { return (Image)ResourceManager.GetObject("ViewSecurities"); }
        }
    }
}
