/*
 * Exposes a run of string values, L0476 through L0635, as read-only instance properties of
 * StringsResourceProxy. Each property forwards to the static member of the same name on the
 * Strings type. A caller's property read goes straight to that static member and back, with no
 * caching, conversion or checks, so the getters keep no state and every instance returns the same
 * values. The class declares INotifyPropertyChanged, so an object-based consumer such as a data
 * binding can read these values by property name and listen for change notices. None of these
 * getters raises such a notice, and the properties can be read in any order at any time.
 */
namespace Velraren.Net.Console.Strings {
    
    
    /// <summary>
    /// Auto-generated class.
    /// </summary>
    public partial class StringsResourceProxy : global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// GeneratedCodeAttribute only carries the tool name and version as metadata. It has no
        /// effect on what the getter returns, though analyzers that honor the attribute can treat
        /// the member as generated and skip it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0476 {
            // The property has a getter and no setter, so a consumer can only read it. Nothing can
            // write a value back through the proxy, and any consumer that tries to push a value
            // into it will get no setter to call.
            get {
                // The static member is read on every access, and the result is not stored. If it
                // returns null, the getter returns null unchanged, because nothing here
                // substitutes a default or checks the value.
                return global::Velraren.Net.Console.Strings.Strings.L0476;
            }
        }
        
        /// <summary>
        /// The property name and the static member it reads are linked only by this line. If a
        /// property returned a neighbour, for example L0477 reading Strings.L0478, it would still
        /// compile and would hand back the wrong text, so keep both names equal when editing or
        /// adding entries.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0477 {
            get {
                // This line binds the proxy at compile time to a static string member named L0477
                // on Strings. Removing or renaming that member makes this getter fail to compile,
                // so any change to the Strings member names must be mirrored here.
                return global::Velraren.Net.Console.Strings.Strings.L0477;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0478 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0478;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0479 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0479;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0480 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0480;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0481 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0481;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0482 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0482;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0483 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0483;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0484 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0484;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0485 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0485;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0486 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0486;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0487 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0487;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0488 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0488;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0489 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0489;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0490 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0490;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0491 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0491;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0492 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0492;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0493 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0493;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0494 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0494;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0495 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0495;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0496 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0496;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0497 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0497;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0498 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0498;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0499 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0499;
            }
        }
        
        /// <summary>
        /// These getters touch no instance state, only static members. Constructing one instance or
        /// many makes no difference to the values read, and reads through different instances of
        /// the same property return the same result at the same moment.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0500 {
            get {
                // Consumers that look properties up by their string name, such as binding paths or
                // reflection, depend on the exact name L0500. Renaming it compiles cleanly here,
                // but those lookups then stop finding the property without any compiler error.
                return global::Velraren.Net.Console.Strings.Strings.L0500;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0501 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0501;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0502 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0502;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0503 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0503;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0504 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0504;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0505 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0505;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0506 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0506;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0507 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0507;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0508 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0508;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0509 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0509;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0510 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0510;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0511 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0511;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0512 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0512;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0513 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0513;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0514 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0514;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0515 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0515;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0516 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0516;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0517 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0517;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0518 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0518;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0519 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0519;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0520 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0520;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0521 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0521;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0522 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0522;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0523 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0523;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0524 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0524;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0525 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0525;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0526 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0526;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0527 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0527;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0528 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0528;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0529 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0529;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0530 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0530;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0531 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0531;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0532 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0532;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0533 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0533;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0534 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0534;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0535 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0535;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0536 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0536;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0537 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0537;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0538 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0538;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0539 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0539;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0540 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0540;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0541 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0541;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0542 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0542;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0543 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0543;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0544 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0544;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0545 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0545;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0546 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0546;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0547 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0547;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0548 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0548;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0549 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0549;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0550 {
            // Because the class declares INotifyPropertyChanged, a bound consumer refreshes a
            // value like L0550 when it receives a change notice for that property name. This
            // getter raises nothing itself, so until a notice arrives the consumer keeps showing
            // what it last read.
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0550;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0551 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0551;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0552 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0552;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0553 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0553;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0554 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0554;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0555 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0555;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0556 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0556;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0557 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0557;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0558 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0558;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0559 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0559;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0560 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0560;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0561 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0561;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0562 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0562;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0563 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0563;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0564 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0564;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0565 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0565;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0566 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0566;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0567 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0567;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0568 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0568;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0569 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0569;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0570 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0570;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0571 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0571;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0572 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0572;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0573 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0573;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0574 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0574;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0575 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0575;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0576 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0576;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0577 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0577;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0578 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0578;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0579 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0579;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0580 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0580;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0581 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0581;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0582 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0582;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0583 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0583;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0584 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0584;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0585 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0585;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0586 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0586;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0587 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0587;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0588 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0588;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0589 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0589;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0590 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0590;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0591 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0591;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0592 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0592;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0593 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0593;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0594 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0594;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0595 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0595;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0596 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0596;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0597 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0597;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0598 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0598;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0599 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0599;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0600 {
            // There is no try or catch around the static read. Any exception thrown while
            // obtaining Strings.L0600 propagates out of this getter unchanged to whoever read the
            // property.
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0600;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0601 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0601;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0602 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0602;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0603 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0603;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0604 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0604;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0605 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0605;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0606 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0606;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0607 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0607;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0608 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0608;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0609 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0609;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0610 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0610;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0611 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0611;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0612 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0612;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0613 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0613;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0614 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0614;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0615 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0615;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0616 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0616;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0617 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0617;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0618 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0618;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0619 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0619;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0620 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0620;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0621 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0621;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0622 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0622;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0623 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0623;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0624 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0624;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0625 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0625;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0626 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0626;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0627 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0627;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0628 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0628;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0629 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0629;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0630 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0630;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0631 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0631;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0632 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0632;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0633 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0633;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0634 {
            get {
                return global::Velraren.Net.Console.Strings.Strings.L0634;
            }
        }
        
        /// <summary>
        /// The property names run without gaps from L0476 to L0635, 160 properties in all, and each
        /// returns the Strings member of the same name. Any property added to this run should keep
        /// the same shape: a get-only string property that forwards to its own Strings counterpart.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
        public string L0635 {
            get {
                // As with every entry above, the value of Strings.L0635 is returned as it stands
                // at the moment of the read. Two reads can therefore differ if the static member
                // yields different values between them.
                return global::Velraren.Net.Console.Strings.Strings.L0635;
            }
        }
    }
}
