/*
 * Exposes the current formatting culture, the current UI culture, a WPF language tag built from
 * the UI culture, and 155 strings as read-only instance properties. An object of this class can
 * then serve wherever values are looked up by property name, such as a data binding whose path is
 * one of L0001 through L0155. Every getter computes its value at the moment it is read. The
 * culture properties query the calling thread, and each L property reads the member of the same
 * name on Strings. The instance holds no state, so two instances read on the same thread return
 * the same values. The class declares INotifyPropertyChanged so a listener can be told to read
 * again.
 */
namespace Velraren.Net.Console.Strings
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Markup;
    using System.Globalization;
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// provides access to the application-global <see cref="Strings.StringsResourceProxy" />
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class StringsResourceProxy : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the current culture.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public CultureInfo CurrentCulture
        {
            // CultureInfo.CurrentCulture belongs to the calling thread and is read afresh on each
            // get, so nothing here is cached. A thread that has set its own culture sees that
            // culture, and a worker thread can get a different result than the thread that created
            // this object. It is the culture used for number and date formatting, which need not
            // match CurrentUICulture.
            get {
                return CultureInfo.CurrentCulture;
            }
        }
           
        /// <summary>
        /// Gets the current UI culture.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public CultureInfo CurrentUICulture
        {
            // Like CurrentCulture, this is looked up from the calling thread on each get rather
            // than stored, so a change to CultureInfo.CurrentUICulture on that thread shows up on
            // the next read. Language below is derived from the same call, so the two agree when
            // read on the same thread with no culture change in between.
            get {
                return CultureInfo.CurrentUICulture;
            }
        }
    
        /// <summary>Moral equivalent of <see cref="Strings.StringsResourceProxy.CurrentUICulture" />.Name</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public XmlLanguage Language
        {
            // Builds an XmlLanguage, the type WPF elements take for their Language property, from
            // the name of the current UI culture. For example, if the calling thread's UI culture
            // is fr-CA, Name is "fr-CA" and the result is the XmlLanguage for that tag. Because
            // the name is read on every get, switching the thread's UI culture and then reading
            // Language again yields the new tag.
            get {
                return XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name);
            }
        }

        /// <summary>
        /// L0001 is the first of 155 properties, L0001 through L0155 in unbroken order, that share
        /// one shape: a get-only string property whose getter returns the member of the same name
        /// on Strings. With no setter, data can only flow from the string to a binding target. A
        /// two-way binding on any of them has nothing to write back to and fails.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0001
        {
            get {
                // The value is fetched from Strings.L0001 on every read and returned unchanged,
                // with no caching, formatting or null check. A null from Strings reaches the
                // caller as null, and an exception raised while reading Strings.L0001 propagates
                // out of this getter.
                return Strings.L0001;
            }
        }
        
        /// <summary>
        /// The property name and the member read from Strings carry the same number, and that
        /// pairing is the only link between them. Callers reach this value by the text "L0002", not
        /// by position, so the two numbers must stay equal.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0002
        {
            get {
                return Strings.L0002;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0003
        {
            get {
                return Strings.L0003;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0004
        {
            get {
                return Strings.L0004;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0005
        {
            get {
                return Strings.L0005;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0006
        {
            get {
                return Strings.L0006;
            }
        }
        
        /// <summary>
        /// The class-level DebuggerStepThrough attribute covers this getter as it does every member
        /// here. Stepping into a read of L0007 from calling code therefore moves past it instead of
        /// stopping inside, so watch the value through Strings.L0007 or the caller's result.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0007
        {
            get {
                return Strings.L0007;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0008
        {
            get {
                return Strings.L0008;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0009
        {
            get {
                return Strings.L0009;
            }
        }
        
        /// <summary>
        /// The compiler catches a rename of this property only in C# callers. A markup binding that
        /// still names L0010 resolves its path by name at run time, fails there, and reports the
        /// failure to trace output rather than throwing. The target then keeps its fallback or
        /// default value.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0010
        {
            get {
                return Strings.L0010;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0011
        {
            get {
                return Strings.L0011;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0012
        {
            get {
                return Strings.L0012;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0013
        {
            get {
                return Strings.L0013;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0014
        {
            get {
                return Strings.L0014;
            }
        }
        
        /// <summary>
        /// Because nothing is cached, raising PropertyChanged with the name "L0015" is enough for a
        /// binding to call this getter again and show whatever Strings.L0015 then returns. Raising
        /// it with a null or empty name makes WPF re-read every property of the object at once,
        /// L0001 through L0155 and the culture properties together.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0015
        {
            get {
                return Strings.L0015;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0016
        {
            get {
                return Strings.L0016;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0017
        {
            get {
                return Strings.L0017;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0018
        {
            get {
                return Strings.L0018;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0019
        {
            get {
                return Strings.L0019;
            }
        }
        
        /// <summary>
        /// The getter takes no arguments and reads no field of this object, so the instance is only
        /// a handle for lookup by name. Any instance, whenever it was created, returns
        /// Strings.L0020 as it stands at the time of the read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0020
        {
            get {
                return Strings.L0020;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0021
        {
            get {
                return Strings.L0021;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0022
        {
            get {
                return Strings.L0022;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0023
        {
            get {
                return Strings.L0023;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0024
        {
            get {
                return Strings.L0024;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0025
        {
            get {
                return Strings.L0025;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0026
        {
            get {
                return Strings.L0026;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0027
        {
            get {
                return Strings.L0027;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0028
        {
            get {
                return Strings.L0028;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0029
        {
            get {
                return Strings.L0029;
            }
        }
        
        /// <summary>
        /// A null from Strings.L0030 is passed through as is, not replaced by an empty string or by
        /// the property name. A TextBlock bound to it shows nothing. C# string concatenation treats
        /// it like an empty string, but calling a method on it throws NullReferenceException.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0030
        {
            get {
                return Strings.L0030;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0031
        {
            get {
                return Strings.L0031;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0032
        {
            get {
                return Strings.L0032;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0033
        {
            get {
                return Strings.L0033;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0034
        {
            get {
                return Strings.L0034;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0035
        {
            get {
                return Strings.L0035;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0036
        {
            get {
                return Strings.L0036;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0037
        {
            get {
                return Strings.L0037;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0038
        {
            get {
                return Strings.L0038;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0039
        {
            get {
                return Strings.L0039;
            }
        }
        
        /// <summary>
        /// Each read costs one call into Strings.L0040. A one-way binding reads once when it
        /// attaches and again when told of a change, so the cost stays small unless some caller
        /// reads the property repeatedly.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0040
        {
            get {
                return Strings.L0040;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0041
        {
            get {
                return Strings.L0041;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0042
        {
            get {
                return Strings.L0042;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0043
        {
            get {
                return Strings.L0043;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0044
        {
            get {
                return Strings.L0044;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0045
        {
            get {
                return Strings.L0045;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0046
        {
            get {
                return Strings.L0046;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0047
        {
            get {
                return Strings.L0047;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0048
        {
            get {
                return Strings.L0048;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0049
        {
            get {
                return Strings.L0049;
            }
        }
        
        /// <summary>
        /// The property type is string, so a binding whose target property has another type depends
        /// on the binding's own conversion or a converter. The getter does no formatting of its own
        /// and never applies CurrentCulture to the text.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0050
        {
            get {
                return Strings.L0050;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0051
        {
            get {
                return Strings.L0051;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0052
        {
            get {
                return Strings.L0052;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0053
        {
            get {
                return Strings.L0053;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0054
        {
            get {
                return Strings.L0054;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0055
        {
            get {
                return Strings.L0055;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0056
        {
            get {
                return Strings.L0056;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0057
        {
            get {
                return Strings.L0057;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0058
        {
            get {
                return Strings.L0058;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0059
        {
            get {
                return Strings.L0059;
            }
        }
        
        /// <summary>
        /// Each L property stands alone: none reads another and none is reached by index. Deleting
        /// L0060, for example, affects only bindings and code that name L0060 and leaves L0059 and
        /// L0061 unchanged.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0060
        {
            get {
                return Strings.L0060;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0061
        {
            get {
                return Strings.L0061;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0062
        {
            get {
                return Strings.L0062;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0063
        {
            get {
                return Strings.L0063;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0064
        {
            get {
                return Strings.L0064;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0065
        {
            get {
                return Strings.L0065;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0066
        {
            get {
                return Strings.L0066;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0067
        {
            get {
                return Strings.L0067;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0068
        {
            get {
                return Strings.L0068;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0069
        {
            get {
                return Strings.L0069;
            }
        }
        
        /// <summary>
        /// The getter passes no culture to Strings and does not consult CurrentUICulture above. If
        /// the text from Strings.L0070 varies by culture, that choice is made when Strings.L0070 is
        /// read, not in this class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0070
        {
            get {
                return Strings.L0070;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0071
        {
            get {
                return Strings.L0071;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0072
        {
            get {
                return Strings.L0072;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0073
        {
            get {
                return Strings.L0073;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0074
        {
            get {
                return Strings.L0074;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0075
        {
            get {
                return Strings.L0075;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0076
        {
            get {
                return Strings.L0076;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0077
        {
            get {
                return Strings.L0077;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0078
        {
            get {
                return Strings.L0078;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0079
        {
            get {
                return Strings.L0079;
            }
        }
        
        /// <summary>
        /// Reading L0080 has no side effects on this object: it raises no PropertyChanged and
        /// changes no other property. Reads can therefore happen in any order and any number of
        /// times.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0080
        {
            get {
                return Strings.L0080;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0081
        {
            get {
                return Strings.L0081;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0082
        {
            get {
                return Strings.L0082;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0083
        {
            get {
                return Strings.L0083;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0084
        {
            get {
                return Strings.L0084;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0085
        {
            get {
                return Strings.L0085;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0086
        {
            get {
                return Strings.L0086;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0087
        {
            get {
                return Strings.L0087;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0088
        {
            get {
                return Strings.L0088;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0089
        {
            get {
                return Strings.L0089;
            }
        }
        
        /// <summary>
        /// The getter is a single expression with no fallback value. Whatever happens while reading
        /// Strings.L0090 comes straight out of this property to whoever asked for L0090.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0090
        {
            get {
                return Strings.L0090;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0091
        {
            get {
                return Strings.L0091;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0092
        {
            get {
                return Strings.L0092;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0093
        {
            get {
                return Strings.L0093;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0094
        {
            get {
                return Strings.L0094;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0095
        {
            get {
                return Strings.L0095;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0096
        {
            get {
                return Strings.L0096;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0097
        {
            get {
                return Strings.L0097;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0098
        {
            get {
                return Strings.L0098;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0099
        {
            get {
                return Strings.L0099;
            }
        }
        
        /// <summary>
        /// Four-digit zero padding keeps text order equal to numeric order. Sorted as text, L0100
        /// follows L0099 instead of landing right after L0010, and the same holds for every name up
        /// to L9999.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0100
        {
            get {
                return Strings.L0100;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0101
        {
            get {
                return Strings.L0101;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0102
        {
            get {
                return Strings.L0102;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0103
        {
            get {
                return Strings.L0103;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0104
        {
            get {
                return Strings.L0104;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0105
        {
            get {
                return Strings.L0105;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0106
        {
            get {
                return Strings.L0106;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0107
        {
            get {
                return Strings.L0107;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0108
        {
            get {
                return Strings.L0108;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0109
        {
            get {
                return Strings.L0109;
            }
        }
        
        /// <summary>
        /// The class and this property are public, so the name L0110 is part of the surface other
        /// assemblies see. Renaming it breaks their compiled references as well as any binding
        /// paths that spell it out.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0110
        {
            get {
                return Strings.L0110;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0111
        {
            get {
                return Strings.L0111;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0112
        {
            get {
                return Strings.L0112;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0113
        {
            get {
                return Strings.L0113;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0114
        {
            get {
                return Strings.L0114;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0115
        {
            get {
                return Strings.L0115;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0116
        {
            get {
                return Strings.L0116;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0117
        {
            get {
                return Strings.L0117;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0118
        {
            get {
                return Strings.L0118;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0119
        {
            get {
                return Strings.L0119;
            }
        }
        
        /// <summary>
        /// Like its neighbours, L0120 has no backing field, so assigning to it from C# does not
        /// compile. The only way to change what it returns is to change what Strings.L0120 yields.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0120
        {
            get {
                return Strings.L0120;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0121
        {
            get {
                return Strings.L0121;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0122
        {
            get {
                return Strings.L0122;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0123
        {
            get {
                return Strings.L0123;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0124
        {
            get {
                return Strings.L0124;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0125
        {
            get {
                return Strings.L0125;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0126
        {
            get {
                return Strings.L0126;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0127
        {
            get {
                return Strings.L0127;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0128
        {
            get {
                return Strings.L0128;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0129
        {
            get {
                return Strings.L0129;
            }
        }
        
        /// <summary>
        /// A binding reaches this value through an object of this class, by property name. Code
        /// that holds no such object reads Strings.L0130 directly and gets the same result, since
        /// this getter adds nothing between the two.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0130
        {
            get {
                return Strings.L0130;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0131
        {
            get {
                return Strings.L0131;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0132
        {
            get {
                return Strings.L0132;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0133
        {
            get {
                return Strings.L0133;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0134
        {
            get {
                return Strings.L0134;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0135
        {
            get {
                return Strings.L0135;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0136
        {
            get {
                return Strings.L0136;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0137
        {
            get {
                return Strings.L0137;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0138
        {
            get {
                return Strings.L0138;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0139
        {
            get {
                return Strings.L0139;
            }
        }
        
        /// <summary>
        /// The number in each name is a sequence position, not a value the getter uses. L0140
        /// returns Strings.L0140, and nothing here derives text from the digits.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0140
        {
            get {
                return Strings.L0140;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0141
        {
            get {
                return Strings.L0141;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0142
        {
            get {
                return Strings.L0142;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0143
        {
            get {
                return Strings.L0143;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0144
        {
            get {
                return Strings.L0144;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0145
        {
            get {
                return Strings.L0145;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0146
        {
            get {
                return Strings.L0146;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0147
        {
            get {
                return Strings.L0147;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0148
        {
            get {
                return Strings.L0148;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0149
        {
            get {
                return Strings.L0149;
            }
        }
        
        /// <summary>
        /// Change notification works per name. A PropertyChanged for "L0150" refreshes only
        /// bindings whose path is L0150, while bindings to L0149 or L0151 keep what they last read
        /// until told otherwise.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0150
        {
            get {
                return Strings.L0150;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0151
        {
            get {
                return Strings.L0151;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0152
        {
            get {
                return Strings.L0152;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0153
        {
            get {
                return Strings.L0153;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0154
        {
            get {
                return Strings.L0154;
            }
        }
        
        /// <summary>
        /// L0155 is the last entry and sets the upper bound: a binding path naming L0156 or higher
        /// finds no property on this object. A new entry follows the same shape, a get-only string
        /// property L0156 returning Strings.L0156, placed after this one to keep numeric order.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0155
        {
            get {
                // As with every L getter, the result is read here at call time and not stored. A
                // later change to what Strings.L0155 yields reaches bindings only when they are
                // told to read again.
                return Strings.L0155;
            }
        }
    }
}
