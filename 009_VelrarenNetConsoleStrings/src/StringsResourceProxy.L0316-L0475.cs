/*
 * Exposes text values from the static Strings class as read-only instance properties, one for each
 * key from L0316 through L0475, which makes 160 properties here. Each getter reads the static
 * member with the same name at the moment it is called and returns that value unchanged. Nothing
 * is stored, so every StringsResourceProxy instance returns the same text as every other instance
 * and as a direct Strings read. The class is partial and declares INotifyPropertyChanged, so these
 * members combine with the type's other declarations at compile time. None of these getters raises
 * a change notification itself.
 */
using System;
using System.ComponentModel;


namespace Velraren.Net.Console.Strings {
    public partial class StringsResourceProxy : INotifyPropertyChanged
    {
        /// <summary>
        /// L0316 is the first property in this block. Its getter forwards to Strings.L0316, and the
        /// same name-for-name rule holds through L0475. A value in Strings can be read through a
        /// proxy object only when a matching property exists.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0316 {
			// The property has a getter only, so assigning L0316 through the proxy does not
			// compile. The text can change only where Strings produces it.
			get {
				// There is no null check or fallback here. Whatever Strings.L0316 yields,
				// including null, reaches the caller, and any exception thrown while reading it
				// passes straight through.
				return Strings.L0316;
			}
		}
        
		/// <summary>
		/// The GeneratedCodeAttribute on each property marks it as tool-produced, which code
		/// analysis tools use to recognize generated members. It has no effect on what the getter
		/// returns.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0317 {
			get {
				// The value is read fresh on every call. If Strings.L0317 returns something
				// different later, the next read of L0317 reflects it, because no cache sits in
				// between.
				return Strings.L0317;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0318 {
			get {
				// The backing member is static, so two separate StringsResourceProxy objects both
				// return the value of Strings.L0318. There is no per-instance copy that could
				// drift apart.
				return Strings.L0318;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0319 {
			get {
				// The names must match exactly. Renaming or removing Strings.L0319 stops this
				// getter from compiling, so the mapping is checked at build time rather than at
				// run time.
				return Strings.L0319;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0320 {
			get {
				// Worked mapping: reading proxy.L0320 evaluates Strings.L0320 and returns that
				// string. The number in the name is the same on both sides for every property in
				// the file.
				return Strings.L0320;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0321 {
			get {
				// The getter takes no lock and touches no field of the proxy. Concurrent reads
				// from several threads share only whatever state Strings itself keeps.
				return Strings.L0321;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0322 {
			// L0322 is declared as an instance property rather than a static one, so code holding
			// a StringsResourceProxy object can reach the text through that object.
			get {
				return Strings.L0322;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0323 {
			// L0323 has no setter and no stored value, so no PropertyChanged event for it starts
			// here. A notification naming it would have to be raised by other code that names the
			// property.
			get {
				return Strings.L0323;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0324 {
			// Declaration order does not matter. Each property stands alone, shares no state with
			// its neighbours, and can be read in any order or not at all.
			get {
				return Strings.L0324;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0325 {
			get {
				// The string reference is handed over as is. Strings are immutable in .NET, so a
				// caller cannot alter the text that the next reader of L0325 sees.
				return Strings.L0325;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0326 {
			get {
				// An empty string from Strings.L0326 comes back empty and is not replaced by a
				// default, because the getter has no branch.
				return Strings.L0326;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0327 {
			get {
				return Strings.L0327;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0328 {
			get {
				// Reading L0328 has no side effect on the proxy, so it can be read repeatedly, for
				// example once per redraw, without changing any state held here.
				return Strings.L0328;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0329 {
			get {
				return Strings.L0329;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0330 {
			get {
				// To add a property to this range, copy this getter pattern and return the Strings
				// member with the same name. A mismatched number would still compile and silently
				// return the neighbouring text; for example, L0330 returning Strings.L0331 would
				// build without error.
				return Strings.L0330;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0331 {
			get {
				return Strings.L0331;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0332 {
			get {
				return Strings.L0332;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0333 {
			get {
				// L0333 has no formatting or trimming step. Any placeholders or whitespace inside
				// the text from Strings.L0333 reach the caller untouched, and filling them in is
				// up to the caller.
				return Strings.L0333;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0334 {
			get {
				return Strings.L0334;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0335 {
			get {
				return Strings.L0335;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0336 {
			get {
				// The property type is string, matching the static member it forwards to. Changing
				// the type on only one side would break this return at compile time.
				return Strings.L0336;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0337 {
			get {
				return Strings.L0337;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0338 {
			get {
				return Strings.L0338;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0339 {
			get {
				// Both the proxy and Strings name their members Lnnnn with four digits. The zero
				// padding must match, so L0339 maps to Strings.L0339 and not to a member named
				// L339.
				return Strings.L0339;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0340 {
			get {
				return Strings.L0340;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0341 {
			get {
				return Strings.L0341;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0342 {
			get {
				// Each read calls into Strings, so the cost of L0342 is whatever the static member
				// costs. This class adds only one forwarding call.
				return Strings.L0342;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0343 {
			get {
				return Strings.L0343;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0344 {
			get {
				return Strings.L0344;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0345 {
			get {
				return Strings.L0345;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0346 {
			get {
				// A property descriptor from System.ComponentModel sees L0346 as a public readable
				// string with no setter and reports it as read-only.
				return Strings.L0346;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0347 {
			get {
				return Strings.L0347;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0348 {
			get {
				return Strings.L0348;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0349 {
			get {
				return Strings.L0349;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0350 {
			get {
				// The value depends only on Strings at the time of the call, not on which proxy
				// instance is used or on how many instances exist.
				return Strings.L0350;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0351 {
			get {
				return Strings.L0351;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0352 {
			get {
				return Strings.L0352;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0353 {
			get {
				return Strings.L0353;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0354 {
			get {
				// This getter is independent of its neighbours. A failure while reading
				// Strings.L0354 affects only reads of L0354 and leaves the other properties
				// readable.
				return Strings.L0354;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0355 {
			get {
				return Strings.L0355;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0356 {
			get {
				return Strings.L0356;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0357 {
			get {
				return Strings.L0357;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0358 {
			get {
				// L0358 follows the same forwarding rule as the others. The number in the property
				// name and in the static member name are kept identical.
				return Strings.L0358;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0359 {
			get {
				return Strings.L0359;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0360 {
			get {
				return Strings.L0360;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0361 {
			get {
				return Strings.L0361;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0362 {
			get {
				return Strings.L0362;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0363 {
			get {
				// L0363 exposes no method or parameter form, so callers cannot pass arguments. Any
				// variation in the text comes from what Strings.L0363 returns.
				return Strings.L0363;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0364 {
			get {
				return Strings.L0364;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0365 {
			get {
				return Strings.L0365;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0366 {
			get {
				return Strings.L0366;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0367 {
			get {
				return Strings.L0367;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0368 {
			get {
				// Because nothing is cached, a proxy created before Strings is ready returns
				// whatever Strings yields at the time of each read, not at construction.
				return Strings.L0368;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0369 {
			get {
				return Strings.L0369;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0370 {
			get {
				return Strings.L0370;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0371 {
			get {
				return Strings.L0371;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0372 {
			get {
				return Strings.L0372;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0373 {
			get {
				// Removing this property does not affect Strings.L0373. Code that reads Strings
				// directly keeps working, while readers that go through the proxy stop compiling.
				return Strings.L0373;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0374 {
			get {
				return Strings.L0374;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0375 {
			get {
				return Strings.L0375;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0376 {
			get {
				return Strings.L0376;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0377 {
			get {
				return Strings.L0377;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0378 {
			get {
				// The run of names is unbroken. Counting from L0316 to L0378 inclusive gives 63
				// properties, and 97 more follow through L0475.
				return Strings.L0378;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0379 {
			get {
				return Strings.L0379;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0380 {
			get {
				return Strings.L0380;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0381 {
			get {
				return Strings.L0381;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0382 {
			get {
				return Strings.L0382;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0383 {
			get {
				// Every attribute in this file has the same arguments, so they describe the
				// producing tool as a whole and carry no meaning for any single property such as
				// L0383.
				return Strings.L0383;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0384 {
			get {
				return Strings.L0384;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0385 {
			get {
				return Strings.L0385;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0386 {
			get {
				return Strings.L0386;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0387 {
			get {
				return Strings.L0387;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0388 {
			get {
				// L0388 adds no conversion, so its string reference and content are exactly those
				// of Strings.L0388.
				return Strings.L0388;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0389 {
			get {
				return Strings.L0389;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0390 {
			get {
				return Strings.L0390;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0391 {
			get {
				return Strings.L0391;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0392 {
			get {
				return Strings.L0392;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0393 {
			get {
				// The count of properties from L0316 up to this L0393 is 78; the remaining 82
				// continue to L0475.
				return Strings.L0393;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0394 {
			get {
				return Strings.L0394;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0395 {
			get {
				return Strings.L0395;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0396 {
			get {
				return Strings.L0396;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0397 {
			get {
				return Strings.L0397;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0398 {
			get {
				return Strings.L0398;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0399 {
			get {
				return Strings.L0399;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0400 {
			get {
				// Reading L0400 touches nothing but Strings.L0400, so no ordering between
				// properties is required. L0400 can be read before L0316 or without any earlier
				// read.
				return Strings.L0400;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0401 {
			get {
				return Strings.L0401;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0402 {
			get {
				return Strings.L0402;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0403 {
			get {
				return Strings.L0403;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0404 {
			get {
				return Strings.L0404;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0405 {
			get {
				// Like every property in the range, L0405 has no backing field. The proxy object's
				// memory use does not grow with the number of properties declared here.
				return Strings.L0405;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0406 {
			get {
				return Strings.L0406;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0407 {
			get {
				return Strings.L0407;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0408 {
			get {
				return Strings.L0408;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0409 {
			get {
				return Strings.L0409;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0410 {
			get {
				return Strings.L0410;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0411 {
			get {
				// L0411 uses expression-free getter bodies of a single return. Adding logic here,
				// such as a default for null, would make it behave differently from every other
				// property in the block.
				return Strings.L0411;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0412 {
			get {
				return Strings.L0412;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0413 {
			get {
				return Strings.L0413;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0414 {
			get {
				return Strings.L0414;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0415 {
			get {
				return Strings.L0415;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0416 {
			get {
				// The getter runs synchronously on the caller's thread, and the value is available
				// as soon as Strings.L0416 returns.
				return Strings.L0416;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0417 {
			get {
				return Strings.L0417;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0418 {
			get {
				return Strings.L0418;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0419 {
			get {
				return Strings.L0419;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0420 {
			get {
				return Strings.L0420;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0421 {
			get {
				return Strings.L0421;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0422 {
			get {
				// Numbering tracks Strings one to one, so L0422 is the 107th property in this
				// file: 422 minus 316, plus 1.
				return Strings.L0422;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0423 {
			get {
				return Strings.L0423;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0424 {
			get {
				return Strings.L0424;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0425 {
			get {
				return Strings.L0425;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0426 {
			get {
				return Strings.L0426;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0427 {
			get {
				return Strings.L0427;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0428 {
			get {
				// The property has no validation of the returned text, so length and content
				// limits, if any apply, are up to the caller of L0428.
				return Strings.L0428;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0429 {
			get {
				return Strings.L0429;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0430 {
			get {
				return Strings.L0430;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0431 {
			get {
				return Strings.L0431;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0432 {
			get {
				return Strings.L0432;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0433 {
			get {
				return Strings.L0433;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0434 {
			get {
				return Strings.L0434;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0435 {
			get {
				return Strings.L0435;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0436 {
			get {
				// L0436 can be read from any instance, including one just constructed, because the
				// getter uses no per-instance state.
				return Strings.L0436;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0437 {
			get {
				return Strings.L0437;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0438 {
			get {
				return Strings.L0438;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0439 {
			get {
				return Strings.L0439;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0440 {
			get {
				return Strings.L0440;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0441 {
			get {
				return Strings.L0441;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0442 {
			get {
				return Strings.L0442;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0443 {
			get {
				return Strings.L0443;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0444 {
			get {
				// Static members are shared for the whole process, so all proxies see the same
				// Strings.L0444 value at a given moment.
				return Strings.L0444;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0445 {
			get {
				return Strings.L0445;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0446 {
			get {
				return Strings.L0446;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0447 {
			get {
				return Strings.L0447;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0448 {
			get {
				return Strings.L0448;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0449 {
			get {
				return Strings.L0449;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0450 {
			get {
				return Strings.L0450;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0451 {
			get {
				return Strings.L0451;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0452 {
			get {
				// A typo in this return, such as Strings.L0425 in place of Strings.L0452, still
				// compiles because both members exist. Only a name check shows the mismatch.
				return Strings.L0452;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0453 {
			get {
				return Strings.L0453;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0454 {
			get {
				return Strings.L0454;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0455 {
			get {
				return Strings.L0455;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0456 {
			get {
				return Strings.L0456;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0457 {
			get {
				return Strings.L0457;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0458 {
			get {
				return Strings.L0458;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0459 {
			get {
				return Strings.L0459;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0460 {
			get {
				// L0460 lies within the final sixteen properties of the block. Its getter keeps
				// the same shape as the first property, L0316.
				return Strings.L0460;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0461 {
			get {
				return Strings.L0461;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0462 {
			get {
				return Strings.L0462;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0463 {
			get {
				return Strings.L0463;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0464 {
			get {
				return Strings.L0464;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0465 {
			get {
				return Strings.L0465;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0466 {
			get {
				return Strings.L0466;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0467 {
			get {
				return Strings.L0467;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0468 {
			get {
				// No exception handling wraps this read. Any error from Strings.L0468 surfaces at
				// the call site of proxy.L0468.
				return Strings.L0468;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0469 {
			get {
				return Strings.L0469;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0470 {
			get {
				return Strings.L0470;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0471 {
			get {
				return Strings.L0471;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0472 {
			get {
				return Strings.L0472;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0473 {
			get {
				return Strings.L0473;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0474 {
			get {
				return Strings.L0474;
			}
		}
        
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0475 {
			get {
				// L0475 closes this block. It follows the same rule as the first property and
				// returns Strings.L0475 unchanged.
				return Strings.L0475;
			}
		}
    }
}
