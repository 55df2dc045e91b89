namespace D3ConverterTool.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("D3ConverterTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string bttn_cancel {
            get {
                return ResourceManager.GetString("bttn_cancel", resourceCulture);
            }
        }
        
        internal static string bttn_finish {
            get {
                return ResourceManager.GetString("bttn_finish", resourceCulture);
            }
        }
        
        internal static string Msg_success {
            get {
                return ResourceManager.GetString("Msg_success", resourceCulture);
            }
        }

        internal static string Msg1 {
            get {
                return ResourceManager.GetString("Msg1", resourceCulture);
            }
        }

        internal static string Msg10 {
            get {
                return ResourceManager.GetString("Msg10", resourceCulture);
            }
        }
        
        internal static string Msg2 {
            get {
                return ResourceManager.GetString("Msg2", resourceCulture);
            }
        }
        
        internal static string Msg3 {
            get {
                return ResourceManager.GetString("Msg3", resourceCulture);
            }
        }
        
        internal static string Msg4 {
            get {
                return ResourceManager.GetString("Msg4", resourceCulture);
            }
        }

        internal static string Msg5 {
            get {
                return ResourceManager.GetString("Msg5", resourceCulture);
            }
        }
        
        internal static string Msg6 {
            get {
                return ResourceManager.GetString("Msg6", resourceCulture);
            }
        }
        
        internal static string Msg7 {
            get {
                return ResourceManager.GetString("Msg7", resourceCulture);
            }
        }
        
        internal static string Msg8 {
            get {
                return ResourceManager.GetString("Msg8", resourceCulture);
            }
        }

        internal static string Msg9 {
            get {
                return ResourceManager.GetString("Msg9", resourceCulture);
            }
        }
    }
}
