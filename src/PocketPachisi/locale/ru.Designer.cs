namespace PocketPachisi.locale {
    /// <summary>
    ///   Класс со строго типизированными ресурсами, предназначенный, в частности, для поиска
    ///   локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан с помощью StronglyTypedResourceBuilder
    // класса с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ru {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ru() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PocketPachisi.locale.ru", typeof(ru).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PocketPachisi&lt;newline&gt;Pocket PC version of Pachisi/Parchisi game.
        /// </summary>
        internal static string AboutDlg {
            get {
                return ResourceManager.GetString("AboutDlg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Компьютер (3).
        /// </summary>
        internal static string ADVANCED {
            get {
                return ResourceManager.GetString("ADVANCED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все люди.
        /// </summary>
        internal static string ALLHUMANS {
            get {
                return ResourceManager.GetString("ALLHUMANS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Анимировать броски кости.
        /// </summary>
        internal static string ANIMATE_DICES {
            get {
                return ResourceManager.GetString("ANIMATE_DICES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автопереход к следующей игре.
        /// </summary>
        internal static string AUTO_NEXT_TURN {
            get {
                return ResourceManager.GetString("AUTO_NEXT_TURN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Синий.
        /// </summary>
        internal static string BLUE {
            get {
                return ResourceManager.GetString("BLUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Компьютер (1).
        /// </summary>
        internal static string EASY {
            get {
                return ResourceManager.GetString("EASY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Игра окончена.
        /// </summary>
        internal static string GAME_OVER {
            get {
                return ResourceManager.GetString("GAME_OVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зелёный.
        /// </summary>
        internal static string GREEN {
            get {
                return ResourceManager.GetString("GREEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Русский.
        /// </summary>
        internal static string LANGUAGE {
            get {
                return ResourceManager.GetString("LANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на О программе....
        /// </summary>
        internal static string miAbout {
            get {
                return ResourceManager.GetString("miAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        internal static string miCancel {
            get {
                return ResourceManager.GetString("miCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продолжить игру.
        /// </summary>
        internal static string miContinueGame {
            get {
                return ResourceManager.GetString("miContinueGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выход.
        /// </summary>
        internal static string miExit {
            get {
                return ResourceManager.GetString("miExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Меню.
        /// </summary>
        internal static string miMenu {
            get {
                return ResourceManager.GetString("miMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новая игра....
        /// </summary>
        internal static string miNewGame {
            get {
                return ResourceManager.GetString("miNewGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОК.
        /// </summary>
        internal static string miOK {
            get {
                return ResourceManager.GetString("miOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры....
        /// </summary>
        internal static string miOptions {
            get {
                return ResourceManager.GetString("miOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Быстрая игра.
        /// </summary>
        internal static string miQuickGame {
            get {
                return ResourceManager.GetString("miQuickGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Старт.
        /// </summary>
        internal static string miStart {
            get {
                return ResourceManager.GetString("miStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена хода.
        /// </summary>
        internal static string miUndo {
            get {
                return ResourceManager.GetString("miUndo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новая игра.
        /// </summary>
        internal static string NewGameDlg {
            get {
                return ResourceManager.GetString("NewGameDlg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Компьютер (2).
        /// </summary>
        internal static string NORMAL {
            get {
                return ResourceManager.GetString("NORMAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Одна фишка выходит.
        /// </summary>
        internal static string ONE_PAWN_MOVE {
            get {
                return ResourceManager.GetString("ONE_PAWN_MOVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры.
        /// </summary>
        internal static string OptionsDlg {
            get {
                return ResourceManager.GetString("OptionsDlg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Место.
        /// </summary>
        internal static string PLACE {
            get {
                return ResourceManager.GetString("PLACE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Игрок выиграл.
        /// </summary>
        internal static string PLAYER_FINISHED {
            get {
                return ResourceManager.GetString("PLAYER_FINISHED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на _Список игроков.
        /// </summary>
        internal static string PLAYERS_LIST {
            get {
                return ResourceManager.GetString("PLAYERS_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Красный.
        /// </summary>
        internal static string RED {
            get {
                return ResourceManager.GetString("RED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите игроков и их цвет, после чего нажмите Start.
        /// </summary>
        internal static string SELECT_PLAYERS {
            get {
                return ResourceManager.GetString("SELECT_PLAYERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Три раза есть дубли.
        /// </summary>
        internal static string THREE_DOUBLES_PENALTY {
            get {
                return ResourceManager.GetString("THREE_DOUBLES_PENALTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Жёлтый.
        /// </summary>
        internal static string YELLOW {
            get {
                return ResourceManager.GetString("YELLOW", resourceCulture);
            }
        }
    }
}
