namespace PocketPachisi.locale {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class eo {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal eo() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PocketPachisi.locale.eo", typeof(eo).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AboutDlg {
            get {
                return ResourceManager.GetString("AboutDlg", resourceCulture);
            }
        }
        
        internal static string ADVANCED {
            get {
                return ResourceManager.GetString("ADVANCED", resourceCulture);
            }
        }
        
        internal static string ALLHUMANS {
            get {
                return ResourceManager.GetString("ALLHUMANS", resourceCulture);
            }
        }
        
        internal static string ANIMATE_DICES {
            get {
                return ResourceManager.GetString("ANIMATE_DICES", resourceCulture);
            }
        }
        
        internal static string AUTO_NEXT_TURN {
            get {
                return ResourceManager.GetString("AUTO_NEXT_TURN", resourceCulture);
            }
        }
        
        internal static string BLUE {
            get {
                return ResourceManager.GetString("BLUE", resourceCulture);
            }
        }
        
        internal static string EASY {
            get {
                return ResourceManager.GetString("EASY", resourceCulture);
            }
        }
        
        internal static string GAME_OVER {
            get {
                return ResourceManager.GetString("GAME_OVER", resourceCulture);
            }
        }
        
        internal static string GREEN {
            get {
                return ResourceManager.GetString("GREEN", resourceCulture);
            }
        }
        
        internal static string LANGUAGE {
            get {
                return ResourceManager.GetString("LANGUAGE", resourceCulture);
            }
        }
        
        internal static string miAbout {
            get {
                return ResourceManager.GetString("miAbout", resourceCulture);
            }
        }
        
        internal static string miCancel {
            get {
                return ResourceManager.GetString("miCancel", resourceCulture);
            }
        }
        
        internal static string miContinueGame {
            get {
                return ResourceManager.GetString("miContinueGame", resourceCulture);
            }
        }
        
        internal static string miExit {
            get {
                return ResourceManager.GetString("miExit", resourceCulture);
            }
        }
        
        internal static string miMenu {
            get {
                return ResourceManager.GetString("miMenu", resourceCulture);
            }
        }
        
        internal static string miNewGame {
            get {
                return ResourceManager.GetString("miNewGame", resourceCulture);
            }
        }
        
        internal static string miOK {
            get {
                return ResourceManager.GetString("miOK", resourceCulture);
            }
        }
        
        internal static string miOptions {
            get {
                return ResourceManager.GetString("miOptions", resourceCulture);
            }
        }
        
        internal static string miQuickGame {
            get {
                return ResourceManager.GetString("miQuickGame", resourceCulture);
            }
        }
        
        internal static string miStart {
            get {
                return ResourceManager.GetString("miStart", resourceCulture);
            }
        }
        
        internal static string miUndo {
            get {
                return ResourceManager.GetString("miUndo", resourceCulture);
            }
        }
        
        internal static string NewGameDlg {
            get {
                return ResourceManager.GetString("NewGameDlg", resourceCulture);
            }
        }
        
        internal static string NORMAL {
            get {
                return ResourceManager.GetString("NORMAL", resourceCulture);
            }
        }
        
        internal static string ONE_PAWN_MOVE {
            get {
                return ResourceManager.GetString("ONE_PAWN_MOVE", resourceCulture);
            }
        }
        
        internal static string OptionsDlg {
            get {
                return ResourceManager.GetString("OptionsDlg", resourceCulture);
            }
        }
        
        internal static string PLACE {
            get {
                return ResourceManager.GetString("PLACE", resourceCulture);
            }
        }
        
        internal static string PLAYER_FINISHED {
            get {
                return ResourceManager.GetString("PLAYER_FINISHED", resourceCulture);
            }
        }
        
        internal static string PLAYERS_LIST {
            get {
                return ResourceManager.GetString("PLAYERS_LIST", resourceCulture);
            }
        }
        
        internal static string RED {
            get {
                return ResourceManager.GetString("RED", resourceCulture);
            }
        }
        
        internal static string SELECT_PLAYERS {
            get {
                return ResourceManager.GetString("SELECT_PLAYERS", resourceCulture);
            }
        }
        
        internal static string THREE_DOUBLES_PENALTY {
            get {
                return ResourceManager.GetString("THREE_DOUBLES_PENALTY", resourceCulture);
            }
        }
        
        internal static string YELLOW {
            get {
                return ResourceManager.GetString("YELLOW", resourceCulture);
            }
        }
    }
}
