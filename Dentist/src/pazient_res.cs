/*
 * Exposes images embedded under the resource base name Dentist.pazient_res as static Bitmap
 * properties. Each getter looks its name up through a single ResourceManager, created on first use
 * and kept in a static field. The getter passes the Culture override to the lookup and casts the
 * result to Bitmap. All members are static, so the internal constructor is never needed to read an
 * image.
 */
namespace Dentist {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up the images of pazient_res.resx.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class pazient_res {
        
        /// <summary>
        /// Null until the first read of ResourceManager, which creates the manager and keeps it for
        /// every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// While this stays null, lookups use the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal pazient_res() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's name, or every lookup
                    // fails.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dentist.pazient_res", typeof(pazient_res).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Null unless a caller has set it. A set value changes the culture for every image
                // read after it.
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap about {
            get {
                // GetObject returns null when no resource has this name, and the cast then gives
                // null instead of throwing.
                object obj = ResourceManager.GetObject("about", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap bt_ora {
            get {
                object obj = ResourceManager.GetObject("bt_ora", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap bt_ora_dark {
            get {
                object obj = ResourceManager.GetObject("bt_ora_dark", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap bt_silver {
            get {
                object obj = ResourceManager.GetObject("bt_silver", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap clo_bt {
            get {
                object obj = ResourceManager.GetObject("clo_bt", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Document_Add {
            get {
                object obj = ResourceManager.GetObject("Document_Add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// formMKB10 stretches this image over its window as the background.
        /// </summary>
        internal static global::System.Drawing.Bitmap fon_new {
            get {
                object obj = ResourceManager.GetObject("fon_new", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap fon_panel {
            get {
                object obj = ResourceManager.GetObject("fon_panel", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap imp {
            get {
                object obj = ResourceManager.GetObject("imp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Printer_2 {
            get {
                object obj = ResourceManager.GetObject("Printer_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
