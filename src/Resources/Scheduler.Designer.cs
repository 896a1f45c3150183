namespace Melreza.WebStore.Extranet.Web.Resources {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Scheduler {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Scheduler() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melreza.WebStore.Extranet.Resources.Scheduler", typeof(Scheduler).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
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
        ///   Recherche une chaîne localisée semblable à Exécuté après un arrêt brutal..
        /// </summary>
        internal static string AfterCrashRun {
            get {
                return ResourceManager.GetString("AfterCrashRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toute la semaine.
        /// </summary>
        internal static string EveryDays {
            get {
                return ResourceManager.GetString("EveryDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lancé par le déclencheur.
        /// </summary>
        internal static string FiredByTrigger {
            get {
                return ResourceManager.GetString("FiredByTrigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exécuté par l\&apos;utilisateur : {0}.
        /// </summary>
        internal static string InitiatedByUser {
            get {
                return ResourceManager.GetString("InitiatedByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Raison inconnue.
        /// </summary>
        internal static string NoReason {
            get {
                return ResourceManager.GetString("NoReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de déclencheur.
        /// </summary>
        internal static string NoTrigger {
            get {
                return ResourceManager.GetString("NoTrigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unique : {0}.
        /// </summary>
        internal static string OneTimeTrigger {
            get {
                return ResourceManager.GetString("OneTimeTrigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Début : {0}, toutes les {1} semaines jusqu&apos;au {2}.
        /// </summary>
        internal static string RecurrenceTrigger {
            get {
                return ResourceManager.GetString("RecurrenceTrigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Début : {0}, toutes les {1} semaines.
        /// </summary>
        internal static string RecurrenceTriggerNoEnd {
            get {
                return ResourceManager.GetString("RecurrenceTriggerNoEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exécuté par {0} après un débordement de log..
        /// </summary>
        internal static string RunAfterOverflow {
            get {
                return ResourceManager.GetString("RunAfterOverflow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exécuté à cause d\&apos;une exécution commencée le {0} sans trace de fin..
        /// </summary>
        internal static string RunOnMissedExecution {
            get {
                return ResourceManager.GetString("RunOnMissedExecution", resourceCulture);
            }
        }
    }
}
