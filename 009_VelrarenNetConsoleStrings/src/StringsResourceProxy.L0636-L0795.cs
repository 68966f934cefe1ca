/*
 * Exposes a block of string values as read-only instance properties on StringsResourceProxy, so
 * that a data-binding engine, which looks properties up on an object instance, can reach values
 * held as static members of Strings. Each getter forwards to the Strings member of the same name
 * and keeps no copy, so a binding sees whatever Strings returns at the moment the getter runs. The
 * class is partial and implements INotifyPropertyChanged, which lets bound views be told to read
 * the properties again; the members here raise no events themselves. No state is shared between
 * properties and no call order is required: any property may be read at any time, any number of
 * times.
 */
namespace Velraren.Net.Console.Strings
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Defines a resource proxy type for data binding purposes.
    /// </summary>
    public partial class StringsResourceProxy : INotifyPropertyChanged
    {
		/// <summary>
		/// Every property below follows this pattern. The getter has no backing field and does no
		/// caching or transformation, so each read is a single static member access on Strings. The
		/// property name must match a static member on Strings or the getter will not compile, and
		/// a binding path must spell the property name exactly as declared. GeneratedCodeAttribute
		/// only marks the member as tool-produced and does not change what the getter returns.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0636 { get { return Strings.L0636; } }

		/// <summary>
		/// There is no setter, so callers and bindings can only read the value; any change has to
		/// come from Strings itself.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0637 { get { return Strings.L0637; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0638 { get { return Strings.L0638; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0639 { get { return Strings.L0639; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0640 { get { return Strings.L0640; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0641 { get { return Strings.L0641; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0642 { get { return Strings.L0642; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0643 { get { return Strings.L0643; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0644 { get { return Strings.L0644; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0645 { get { return Strings.L0645; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0646 { get { return Strings.L0646; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0647 { get { return Strings.L0647; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0648 { get { return Strings.L0648; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0649 { get { return Strings.L0649; } }

		/// <summary>
		/// Whatever Strings returns is passed straight through, including null. If the Strings
		/// member throws, the exception leaves this getter unchanged and reaches the binding or
		/// caller that asked for the value.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0650 { get { return Strings.L0650; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0651 { get { return Strings.L0651; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0652 { get { return Strings.L0652; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0653 { get { return Strings.L0653; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0654 { get { return Strings.L0654; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0655 { get { return Strings.L0655; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0656 { get { return Strings.L0656; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0657 { get { return Strings.L0657; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0658 { get { return Strings.L0658; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0659 { get { return Strings.L0659; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0660 { get { return Strings.L0660; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0661 { get { return Strings.L0661; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0662 { get { return Strings.L0662; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0663 { get { return Strings.L0663; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0664 { get { return Strings.L0664; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0665 { get { return Strings.L0665; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0666 { get { return Strings.L0666; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0667 { get { return Strings.L0667; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0668 { get { return Strings.L0668; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0669 { get { return Strings.L0669; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0670 { get { return Strings.L0670; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0671 { get { return Strings.L0671; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0672 { get { return Strings.L0672; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0673 { get { return Strings.L0673; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0674 { get { return Strings.L0674; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0675 { get { return Strings.L0675; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0676 { get { return Strings.L0676; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0677 { get { return Strings.L0677; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0678 { get { return Strings.L0678; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0679 { get { return Strings.L0679; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0680 { get { return Strings.L0680; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0681 { get { return Strings.L0681; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0682 { get { return Strings.L0682; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0683 { get { return Strings.L0683; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0684 { get { return Strings.L0684; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0685 { get { return Strings.L0685; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0686 { get { return Strings.L0686; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0687 { get { return Strings.L0687; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0688 { get { return Strings.L0688; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0689 { get { return Strings.L0689; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0690 { get { return Strings.L0690; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0691 { get { return Strings.L0691; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0692 { get { return Strings.L0692; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0693 { get { return Strings.L0693; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0694 { get { return Strings.L0694; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0695 { get { return Strings.L0695; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0696 { get { return Strings.L0696; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0697 { get { return Strings.L0697; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0698 { get { return Strings.L0698; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0699 { get { return Strings.L0699; } }

		/// <summary>
		/// The getter reads Strings on every call, but a view that has already displayed the text
		/// keeps the old value until it reads again. Under the INotifyPropertyChanged contract,
		/// raising PropertyChanged with this property's name is how a view is prompted to make that
		/// read.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0700 { get { return Strings.L0700; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0701 { get { return Strings.L0701; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0702 { get { return Strings.L0702; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0703 { get { return Strings.L0703; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0704 { get { return Strings.L0704; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0705 { get { return Strings.L0705; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0706 { get { return Strings.L0706; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0707 { get { return Strings.L0707; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0708 { get { return Strings.L0708; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0709 { get { return Strings.L0709; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0710 { get { return Strings.L0710; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0711 { get { return Strings.L0711; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0712 { get { return Strings.L0712; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0713 { get { return Strings.L0713; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0714 { get { return Strings.L0714; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0715 { get { return Strings.L0715; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0716 { get { return Strings.L0716; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0717 { get { return Strings.L0717; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0718 { get { return Strings.L0718; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0719 { get { return Strings.L0719; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0720 { get { return Strings.L0720; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0721 { get { return Strings.L0721; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0722 { get { return Strings.L0722; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0723 { get { return Strings.L0723; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0724 { get { return Strings.L0724; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0725 { get { return Strings.L0725; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0726 { get { return Strings.L0726; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0727 { get { return Strings.L0727; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0728 { get { return Strings.L0728; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0729 { get { return Strings.L0729; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0730 { get { return Strings.L0730; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0731 { get { return Strings.L0731; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0732 { get { return Strings.L0732; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0733 { get { return Strings.L0733; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0734 { get { return Strings.L0734; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0735 { get { return Strings.L0735; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0736 { get { return Strings.L0736; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0737 { get { return Strings.L0737; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0738 { get { return Strings.L0738; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0739 { get { return Strings.L0739; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0740 { get { return Strings.L0740; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0741 { get { return Strings.L0741; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0742 { get { return Strings.L0742; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0743 { get { return Strings.L0743; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0744 { get { return Strings.L0744; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0745 { get { return Strings.L0745; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0746 { get { return Strings.L0746; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0747 { get { return Strings.L0747; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0748 { get { return Strings.L0748; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0749 { get { return Strings.L0749; } }

		/// <summary>
		/// The properties are independent of one another, so reading one never affects another and
		/// they can be read in any order.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0750 { get { return Strings.L0750; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0751 { get { return Strings.L0751; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0752 { get { return Strings.L0752; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0753 { get { return Strings.L0753; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0754 { get { return Strings.L0754; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0755 { get { return Strings.L0755; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0756 { get { return Strings.L0756; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0757 { get { return Strings.L0757; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0758 { get { return Strings.L0758; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0759 { get { return Strings.L0759; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0760 { get { return Strings.L0760; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0761 { get { return Strings.L0761; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0762 { get { return Strings.L0762; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0763 { get { return Strings.L0763; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0764 { get { return Strings.L0764; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0765 { get { return Strings.L0765; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0766 { get { return Strings.L0766; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0767 { get { return Strings.L0767; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0768 { get { return Strings.L0768; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0769 { get { return Strings.L0769; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0770 { get { return Strings.L0770; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0771 { get { return Strings.L0771; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0772 { get { return Strings.L0772; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0773 { get { return Strings.L0773; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0774 { get { return Strings.L0774; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0775 { get { return Strings.L0775; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0776 { get { return Strings.L0776; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0777 { get { return Strings.L0777; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0778 { get { return Strings.L0778; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0779 { get { return Strings.L0779; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0780 { get { return Strings.L0780; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0781 { get { return Strings.L0781; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0782 { get { return Strings.L0782; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0783 { get { return Strings.L0783; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0784 { get { return Strings.L0784; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0785 { get { return Strings.L0785; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0786 { get { return Strings.L0786; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0787 { get { return Strings.L0787; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0788 { get { return Strings.L0788; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0789 { get { return Strings.L0789; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0790 { get { return Strings.L0790; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0791 { get { return Strings.L0791; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0792 { get { return Strings.L0792; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0793 { get { return Strings.L0793; } }

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0794 { get { return Strings.L0794; } }

		/// <summary>
		/// This is the last property in the run, which spans L0636 through L0795: 160 properties
		/// with no gaps in the numbering. Adding another means declaring the static member on
		/// Strings and a getter here with exactly the same name.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0795 { get { return Strings.L0795; } }
	}
}
