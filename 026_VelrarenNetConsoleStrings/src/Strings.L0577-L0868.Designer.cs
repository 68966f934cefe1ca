namespace Velraren.Net.Console.Strings {
    public partial class Strings {
        public static string L0577 {
            get {
                return ResourceManager.GetString("L0577", resourceCulture);
            }
        }
        public static string L0578 {
            get {
                return ResourceManager.GetString("L0578", resourceCulture);
            }
        }
        public static string L0579 {
            get {
                return ResourceManager.GetString("L0579", resourceCulture);
            }
        }
        public static string L0580 {
            get {
                return ResourceManager.GetString("L0580", resourceCulture);
            }
        }
        public static string L0581 {
            get {
                return ResourceManager.GetString("L0581", resourceCulture);
            }
        }
        public static string L0582 {
            get {
                return ResourceManager.GetString("L0582", resourceCulture);
            }
        }
        public static string L0583 {
            get {
                return ResourceManager.GetString("L0583", resourceCulture);
            }
        }
        public static string L0584 {
            get {
                return ResourceManager.GetString("L0584", resourceCulture);
            }
        }
        public static string L0585 {
            get {
                return ResourceManager.GetString("L0585", resourceCulture);
            }
        }
        public static string L0586 {
            get {
                return ResourceManager.GetString("L0586", resourceCulture);
            }
        }
        public static string L0587 {
            get {
                return ResourceManager.GetString("L0587", resourceCulture);
            }
        }
        public static string L0588 {
            get {
                return ResourceManager.GetString("L0588", resourceCulture);
            }
        }
        public static string L0589 {
            get {
                return ResourceManager.GetString("L0589", resourceCulture);
            }
        }
        public static string L0590 {
            get {
                return ResourceManager.GetString("L0590", resourceCulture);
            }
        }
        public static string L0591 {
            get {
                return ResourceManager.GetString("L0591", resourceCulture);
            }
        }
        public static string L0592 {
            get {
                return ResourceManager.GetString("L0592", resourceCulture);
            }
        }
        public static string L0593 {
            get {
                return ResourceManager.GetString("L0593", resourceCulture);
            }
        }
        public static string L0594 {
            get {
                return ResourceManager.GetString("L0594", resourceCulture);
            }
        }
        public static string L0595 {
            get {
                return ResourceManager.GetString("L0595", resourceCulture);
            }
        }
        public static string L0596 {
            get {
                return ResourceManager.GetString("L0596", resourceCulture);
            }
        }
        public static string L0597 {
            get {
                return ResourceManager.GetString("L0597", resourceCulture);
            }
        }
        public static string L0598 {
            get {
                return ResourceManager.GetString("L0598", resourceCulture);
            }
        }
        public static string L0599 {
            get {
                return ResourceManager.GetString("L0599", resourceCulture);
            }
        }
        public static string L0600 {
            get {
                return ResourceManager.GetString("L0600", resourceCulture);
            }
        }
        public static string L0601 {
            get {
                return ResourceManager.GetString("L0601", resourceCulture);
            }
        }
        public static string L0602 {
            get {
                return ResourceManager.GetString("L0602", resourceCulture);
            }
        }
        public static string L0603 {
            get {
                return ResourceManager.GetString("L0603", resourceCulture);
            }
        }
        public static string L0604 {
            get {
                return ResourceManager.GetString("L0604", resourceCulture);
            }
        }
        public static string L0605 {
            get {
                return ResourceManager.GetString("L0605", resourceCulture);
            }
        }
        public static string L0606 {
            get {
                return ResourceManager.GetString("L0606", resourceCulture);
            }
        }
        public static string L0607 {
            get {
                return ResourceManager.GetString("L0607", resourceCulture);
            }
        }
        public static string L0608 {
            get {
                return ResourceManager.GetString("L0608", resourceCulture);
            }
        }
        public static string L0609 {
            get {
                return ResourceManager.GetString("L0609", resourceCulture);
            }
        }
        public static string L0610 {
            get {
                return ResourceManager.GetString("L0610", resourceCulture);
            }
        }
        public static string L0611 {
            get {
                return ResourceManager.GetString("L0611", resourceCulture);
            }
        }
        public static string L0612 {
            get {
                return ResourceManager.GetString("L0612", resourceCulture);
            }
        }
        public static string L0613 {
            get {
                return ResourceManager.GetString("L0613", resourceCulture);
            }
        }
        public static string L0614 {
            get {
                return ResourceManager.GetString("L0614", resourceCulture);
            }
        }
        public static string L0615 {
            get {
                return ResourceManager.GetString("L0615", resourceCulture);
            }
        }
        public static string L0616 {
            get {
                return ResourceManager.GetString("L0616", resourceCulture);
            }
        }
        public static string L0617 {
            get {
                return ResourceManager.GetString("L0617", resourceCulture);
            }
        }
        public static string L0618 {
            get {
                return ResourceManager.GetString("L0618", resourceCulture);
            }
        }
        public static string L0619 {
            get {
                return ResourceManager.GetString("L0619", resourceCulture);
            }
        }
        public static string L0620 {
            get {
                return ResourceManager.GetString("L0620", resourceCulture);
            }
        }
        public static string L0621 {
            get {
                return ResourceManager.GetString("L0621", resourceCulture);
            }
        }
        public static string L0622 {
            get {
                return ResourceManager.GetString("L0622", resourceCulture);
            }
        }
        public static string L0623 {
            get {
                return ResourceManager.GetString("L0623", resourceCulture);
            }
        }
        public static string L0624 {
            get {
                return ResourceManager.GetString("L0624", resourceCulture);
            }
        }
        public static string L0625 {
            get {
                return ResourceManager.GetString("L0625", resourceCulture);
            }
        }
        public static string L0626 {
            get {
                return ResourceManager.GetString("L0626", resourceCulture);
            }
        }
        public static string L0627 {
            get {
                return ResourceManager.GetString("L0627", resourceCulture);
            }
        }
        public static string L0628 {
            get {
                return ResourceManager.GetString("L0628", resourceCulture);
            }
        }
        public static string L0629 {
            get {
                return ResourceManager.GetString("L0629", resourceCulture);
            }
        }
        public static string L0630 {
            get {
                return ResourceManager.GetString("L0630", resourceCulture);
            }
        }
        public static string L0631 {
            get {
                return ResourceManager.GetString("L0631", resourceCulture);
            }
        }
        public static string L0632 {
            get {
                return ResourceManager.GetString("L0632", resourceCulture);
            }
        }
        public static string L0633 {
            get {
                return ResourceManager.GetString("L0633", resourceCulture);
            }
        }
        public static string L0634 {
            get {
                return ResourceManager.GetString("L0634", resourceCulture);
            }
        }
        public static string L0635 {
            get {
                return ResourceManager.GetString("L0635", resourceCulture);
            }
        }
        public static string L0636 {
            get {
                return ResourceManager.GetString("L0636", resourceCulture);
            }
        }
        public static string L0637 {
            get {
                return ResourceManager.GetString("L0637", resourceCulture);
            }
        }
        public static string L0638 {
            get {
                return ResourceManager.GetString("L0638", resourceCulture);
            }
        }
        public static string L0639 {
            get {
                return ResourceManager.GetString("L0639", resourceCulture);
            }
        }
        public static string L0640 {
            get {
                return ResourceManager.GetString("L0640", resourceCulture);
            }
        }
        public static string L0641 {
            get {
                return ResourceManager.GetString("L0641", resourceCulture);
            }
        }
        public static string L0642 {
            get {
                return ResourceManager.GetString("L0642", resourceCulture);
            }
        }
        public static string L0643 {
            get {
                return ResourceManager.GetString("L0643", resourceCulture);
            }
        }
        public static string L0644 {
            get {
                return ResourceManager.GetString("L0644", resourceCulture);
            }
        }
        public static string L0645 {
            get {
                return ResourceManager.GetString("L0645", resourceCulture);
            }
        }
        public static string L0646 {
            get {
                return ResourceManager.GetString("L0646", resourceCulture);
            }
        }
        public static string L0647 {
            get {
                return ResourceManager.GetString("L0647", resourceCulture);
            }
        }
        public static string L0648 {
            get {
                return ResourceManager.GetString("L0648", resourceCulture);
            }
        }
        public static string L0649 {
            get {
                return ResourceManager.GetString("L0649", resourceCulture);
            }
        }
        public static string L0650 {
            get {
                return ResourceManager.GetString("L0650", resourceCulture);
            }
        }
        public static string L0651 {
            get {
                return ResourceManager.GetString("L0651", resourceCulture);
            }
        }
        public static string L0652 {
            get {
                return ResourceManager.GetString("L0652", resourceCulture);
            }
        }
        public static string L0653 {
            get {
                return ResourceManager.GetString("L0653", resourceCulture);
            }
        }
        public static string L0654 {
            get {
                return ResourceManager.GetString("L0654", resourceCulture);
            }
        }
        public static string L0655 {
            get {
                return ResourceManager.GetString("L0655", resourceCulture);
            }
        }
        public static string L0656 {
            get {
                return ResourceManager.GetString("L0656", resourceCulture);
            }
        }
        public static string L0657 {
            get {
                return ResourceManager.GetString("L0657", resourceCulture);
            }
        }
        public static string L0658 {
            get {
                return ResourceManager.GetString("L0658", resourceCulture);
            }
        }
        public static string L0659 {
            get {
                return ResourceManager.GetString("L0659", resourceCulture);
            }
        }
        public static string L0660 {
            get {
                return ResourceManager.GetString("L0660", resourceCulture);
            }
        }
        public static string L0661 {
            get {
                return ResourceManager.GetString("L0661", resourceCulture);
            }
        }
        public static string L0662 {
            get {
                return ResourceManager.GetString("L0662", resourceCulture);
            }
        }
        public static string L0663 {
            get {
                return ResourceManager.GetString("L0663", resourceCulture);
            }
        }
        public static string L0664 {
            get {
                return ResourceManager.GetString("L0664", resourceCulture);
            }
        }
        public static string L0665 {
            get {
                return ResourceManager.GetString("L0665", resourceCulture);
            }
        }
        public static string L0666 {
            get {
                return ResourceManager.GetString("L0666", resourceCulture);
            }
        }
        public static string L0667 {
            get {
                return ResourceManager.GetString("L0667", resourceCulture);
            }
        }
        public static string L0668 {
            get {
                return ResourceManager.GetString("L0668", resourceCulture);
            }
        }
        public static string L0669 {
            get {
                return ResourceManager.GetString("L0669", resourceCulture);
            }
        }
        public static string L0670 {
            get {
                return ResourceManager.GetString("L0670", resourceCulture);
            }
        }
        public static string L0671 {
            get {
                return ResourceManager.GetString("L0671", resourceCulture);
            }
        }
        public static string L0672 {
            get {
                return ResourceManager.GetString("L0672", resourceCulture);
            }
        }
        public static string L0673 {
            get {
                return ResourceManager.GetString("L0673", resourceCulture);
            }
        }
        public static string L0674 {
            get {
                return ResourceManager.GetString("L0674", resourceCulture);
            }
        }
        public static string L0675 {
            get {
                return ResourceManager.GetString("L0675", resourceCulture);
            }
        }
        public static string L0676 {
            get {
                return ResourceManager.GetString("L0676", resourceCulture);
            }
        }
        public static string L0677 {
            get {
                return ResourceManager.GetString("L0677", resourceCulture);
            }
        }
        public static string L0678 {
            get {
                return ResourceManager.GetString("L0678", resourceCulture);
            }
        }
        public static string L0679 {
            get {
                return ResourceManager.GetString("L0679", resourceCulture);
            }
        }
        public static string L0680 {
            get {
                return ResourceManager.GetString("L0680", resourceCulture);
            }
        }
        public static string L0681 {
            get {
                return ResourceManager.GetString("L0681", resourceCulture);
            }
        }
        public static string L0682 {
            get {
                return ResourceManager.GetString("L0682", resourceCulture);
            }
        }
        public static string L0683 {
            get {
                return ResourceManager.GetString("L0683", resourceCulture);
            }
        }
        public static string L0684 {
            get {
                return ResourceManager.GetString("L0684", resourceCulture);
            }
        }
        public static string L0685 {
            get {
                return ResourceManager.GetString("L0685", resourceCulture);
            }
        }
        public static string L0686 {
            get {
                return ResourceManager.GetString("L0686", resourceCulture);
            }
        }
        public static string L0687 {
            get {
                return ResourceManager.GetString("L0687", resourceCulture);
            }
        }
        public static string L0688 {
            get {
                return ResourceManager.GetString("L0688", resourceCulture);
            }
        }
        public static string L0689 {
            get {
                return ResourceManager.GetString("L0689", resourceCulture);
            }
        }
        public static string L0690 {
            get {
                return ResourceManager.GetString("L0690", resourceCulture);
            }
        }
        public static string L0691 {
            get {
                return ResourceManager.GetString("L0691", resourceCulture);
            }
        }
        public static string L0692 {
            get {
                return ResourceManager.GetString("L0692", resourceCulture);
            }
        }
        public static string L0693 {
            get {
                return ResourceManager.GetString("L0693", resourceCulture);
            }
        }
        public static string L0694 {
            get {
                return ResourceManager.GetString("L0694", resourceCulture);
            }
        }
        public static string L0695 {
            get {
                return ResourceManager.GetString("L0695", resourceCulture);
            }
        }
        public static string L0696 {
            get {
                return ResourceManager.GetString("L0696", resourceCulture);
            }
        }
        public static string L0697 {
            get {
                return ResourceManager.GetString("L0697", resourceCulture);
            }
        }
        public static string L0698 {
            get {
                return ResourceManager.GetString("L0698", resourceCulture);
            }
        }
        public static string L0699 {
            get {
                return ResourceManager.GetString("L0699", resourceCulture);
            }
        }
        public static string L0700 {
            get {
                return ResourceManager.GetString("L0700", resourceCulture);
            }
        }
        public static string L0701 {
            get {
                return ResourceManager.GetString("L0701", resourceCulture);
            }
        }
        public static string L0702 {
            get {
                return ResourceManager.GetString("L0702", resourceCulture);
            }
        }
        public static string L0703 {
            get {
                return ResourceManager.GetString("L0703", resourceCulture);
            }
        }
        public static string L0704 {
            get {
                return ResourceManager.GetString("L0704", resourceCulture);
            }
        }
        public static string L0705 {
            get {
                return ResourceManager.GetString("L0705", resourceCulture);
            }
        }
        public static string L0706 {
            get {
                return ResourceManager.GetString("L0706", resourceCulture);
            }
        }
        public static string L0707 {
            get {
                return ResourceManager.GetString("L0707", resourceCulture);
            }
        }
        public static string L0708 {
            get {
                return ResourceManager.GetString("L0708", resourceCulture);
            }
        }
        public static string L0709 {
            get {
                return ResourceManager.GetString("L0709", resourceCulture);
            }
        }
        public static string L0710 {
            get {
                return ResourceManager.GetString("L0710", resourceCulture);
            }
        }
        public static string L0711 {
            get {
                return ResourceManager.GetString("L0711", resourceCulture);
            }
        }
        public static string L0712 {
            get {
                return ResourceManager.GetString("L0712", resourceCulture);
            }
        }
        public static string L0713 {
            get {
                return ResourceManager.GetString("L0713", resourceCulture);
            }
        }
        public static string L0714 {
            get {
                return ResourceManager.GetString("L0714", resourceCulture);
            }
        }
        public static string L0715 {
            get {
                return ResourceManager.GetString("L0715", resourceCulture);
            }
        }
        public static string L0716 {
            get {
                return ResourceManager.GetString("L0716", resourceCulture);
            }
        }
        public static string L0717 {
            get {
                return ResourceManager.GetString("L0717", resourceCulture);
            }
        }
        public static string L0718 {
            get {
                return ResourceManager.GetString("L0718", resourceCulture);
            }
        }
        public static string L0719 {
            get {
                return ResourceManager.GetString("L0719", resourceCulture);
            }
        }
        public static string L0720 {
            get {
                return ResourceManager.GetString("L0720", resourceCulture);
            }
        }
        public static string L0721 {
            get {
                return ResourceManager.GetString("L0721", resourceCulture);
            }
        }
        public static string L0722 {
            get {
                return ResourceManager.GetString("L0722", resourceCulture);
            }
        }
        public static string L0723 {
            get {
                return ResourceManager.GetString("L0723", resourceCulture);
            }
        }
        public static string L0724 {
            get {
                return ResourceManager.GetString("L0724", resourceCulture);
            }
        }
        public static string L0725 {
            get {
                return ResourceManager.GetString("L0725", resourceCulture);
            }
        }
        public static string L0726 {
            get {
                return ResourceManager.GetString("L0726", resourceCulture);
            }
        }
        public static string L0727 {
            get {
                return ResourceManager.GetString("L0727", resourceCulture);
            }
        }
        public static string L0728 {
            get {
                return ResourceManager.GetString("L0728", resourceCulture);
            }
        }
        public static string L0729 {
            get {
                return ResourceManager.GetString("L0729", resourceCulture);
            }
        }
        public static string L0730 {
            get {
                return ResourceManager.GetString("L0730", resourceCulture);
            }
        }
        public static string L0731 {
            get {
                return ResourceManager.GetString("L0731", resourceCulture);
            }
        }
        public static string L0732 {
            get {
                return ResourceManager.GetString("L0732", resourceCulture);
            }
        }
        public static string L0733 {
            get {
                return ResourceManager.GetString("L0733", resourceCulture);
            }
        }
        public static string L0734 {
            get {
                return ResourceManager.GetString("L0734", resourceCulture);
            }
        }
        public static string L0735 {
            get {
                return ResourceManager.GetString("L0735", resourceCulture);
            }
        }
        public static string L0736 {
            get {
                return ResourceManager.GetString("L0736", resourceCulture);
            }
        }
        public static string L0737 {
            get {
                return ResourceManager.GetString("L0737", resourceCulture);
            }
        }
        public static string L0738 {
            get {
                return ResourceManager.GetString("L0738", resourceCulture);
            }
        }
        public static string L0739 {
            get {
                return ResourceManager.GetString("L0739", resourceCulture);
            }
        }
        public static string L0740 {
            get {
                return ResourceManager.GetString("L0740", resourceCulture);
            }
        }
        public static string L0741 {
            get {
                return ResourceManager.GetString("L0741", resourceCulture);
            }
        }
        public static string L0742 {
            get {
                return ResourceManager.GetString("L0742", resourceCulture);
            }
        }
        public static string L0743 {
            get {
                return ResourceManager.GetString("L0743", resourceCulture);
            }
        }
        public static string L0744 {
            get {
                return ResourceManager.GetString("L0744", resourceCulture);
            }
        }
        public static string L0745 {
            get {
                return ResourceManager.GetString("L0745", resourceCulture);
            }
        }
        public static string L0746 {
            get {
                return ResourceManager.GetString("L0746", resourceCulture);
            }
        }
        public static string L0747 {
            get {
                return ResourceManager.GetString("L0747", resourceCulture);
            }
        }
        public static string L0748 {
            get {
                return ResourceManager.GetString("L0748", resourceCulture);
            }
        }
        public static string L0749 {
            get {
                return ResourceManager.GetString("L0749", resourceCulture);
            }
        }
        public static string L0750 {
            get {
                return ResourceManager.GetString("L0750", resourceCulture);
            }
        }
        public static string L0751 {
            get {
                return ResourceManager.GetString("L0751", resourceCulture);
            }
        }
        public static string L0752 {
            get {
                return ResourceManager.GetString("L0752", resourceCulture);
            }
        }
        public static string L0753 {
            get {
                return ResourceManager.GetString("L0753", resourceCulture);
            }
        }
        public static string L0754 {
            get {
                return ResourceManager.GetString("L0754", resourceCulture);
            }
        }
        public static string L0755 {
            get {
                return ResourceManager.GetString("L0755", resourceCulture);
            }
        }
        public static string L0756 {
            get {
                return ResourceManager.GetString("L0756", resourceCulture);
            }
        }
        public static string L0757 {
            get {
                return ResourceManager.GetString("L0757", resourceCulture);
            }
        }
        public static string L0758 {
            get {
                return ResourceManager.GetString("L0758", resourceCulture);
            }
        }
        public static string L0759 {
            get {
                return ResourceManager.GetString("L0759", resourceCulture);
            }
        }
        public static string L0760 {
            get {
                return ResourceManager.GetString("L0760", resourceCulture);
            }
        }
        public static string L0761 {
            get {
                return ResourceManager.GetString("L0761", resourceCulture);
            }
        }
        public static string L0762 {
            get {
                return ResourceManager.GetString("L0762", resourceCulture);
            }
        }
        public static string L0763 {
            get {
                return ResourceManager.GetString("L0763", resourceCulture);
            }
        }
        public static string L0764 {
            get {
                return ResourceManager.GetString("L0764", resourceCulture);
            }
        }
        public static string L0765 {
            get {
                return ResourceManager.GetString("L0765", resourceCulture);
            }
        }
        public static string L0766 {
            get {
                return ResourceManager.GetString("L0766", resourceCulture);
            }
        }
        public static string L0767 {
            get {
                return ResourceManager.GetString("L0767", resourceCulture);
            }
        }
        public static string L0768 {
            get {
                return ResourceManager.GetString("L0768", resourceCulture);
            }
        }
        public static string L0769 {
            get {
                return ResourceManager.GetString("L0769", resourceCulture);
            }
        }
        public static string L0770 {
            get {
                return ResourceManager.GetString("L0770", resourceCulture);
            }
        }
        public static string L0771 {
            get {
                return ResourceManager.GetString("L0771", resourceCulture);
            }
        }
        public static string L0772 {
            get {
                return ResourceManager.GetString("L0772", resourceCulture);
            }
        }
        public static string L0773 {
            get {
                return ResourceManager.GetString("L0773", resourceCulture);
            }
        }
        public static string L0774 {
            get {
                return ResourceManager.GetString("L0774", resourceCulture);
            }
        }
        public static string L0775 {
            get {
                return ResourceManager.GetString("L0775", resourceCulture);
            }
        }
        public static string L0776 {
            get {
                return ResourceManager.GetString("L0776", resourceCulture);
            }
        }
        public static string L0777 {
            get {
                return ResourceManager.GetString("L0777", resourceCulture);
            }
        }
        public static string L0778 {
            get {
                return ResourceManager.GetString("L0778", resourceCulture);
            }
        }
        public static string L0779 {
            get {
                return ResourceManager.GetString("L0779", resourceCulture);
            }
        }
        public static string L0780 {
            get {
                return ResourceManager.GetString("L0780", resourceCulture);
            }
        }
        public static string L0781 {
            get {
                return ResourceManager.GetString("L0781", resourceCulture);
            }
        }
        public static string L0782 {
            get {
                return ResourceManager.GetString("L0782", resourceCulture);
            }
        }
        public static string L0783 {
            get {
                return ResourceManager.GetString("L0783", resourceCulture);
            }
        }
        public static string L0784 {
            get {
                return ResourceManager.GetString("L0784", resourceCulture);
            }
        }
        public static string L0785 {
            get {
                return ResourceManager.GetString("L0785", resourceCulture);
            }
        }
        public static string L0786 {
            get {
                return ResourceManager.GetString("L0786", resourceCulture);
            }
        }
        public static string L0787 {
            get {
                return ResourceManager.GetString("L0787", resourceCulture);
            }
        }
        public static string L0788 {
            get {
                return ResourceManager.GetString("L0788", resourceCulture);
            }
        }
        public static string L0789 {
            get {
                return ResourceManager.GetString("L0789", resourceCulture);
            }
        }
        public static string L0790 {
            get {
                return ResourceManager.GetString("L0790", resourceCulture);
            }
        }
        public static string L0791 {
            get {
                return ResourceManager.GetString("L0791", resourceCulture);
            }
        }
        public static string L0792 {
            get {
                return ResourceManager.GetString("L0792", resourceCulture);
            }
        }
        public static string L0793 {
            get {
                return ResourceManager.GetString("L0793", resourceCulture);
            }
        }
        public static string L0794 {
            get {
                return ResourceManager.GetString("L0794", resourceCulture);
            }
        }
        public static string L0795 {
            get {
                return ResourceManager.GetString("L0795", resourceCulture);
            }
        }
        public static string L0796 {
            get {
                return ResourceManager.GetString("L0796", resourceCulture);
            }
        }
        public static string L0797 {
            get {
                return ResourceManager.GetString("L0797", resourceCulture);
            }
        }
        public static string L0798 {
            get {
                return ResourceManager.GetString("L0798", resourceCulture);
            }
        }
        public static string L0799 {
            get {
                return ResourceManager.GetString("L0799", resourceCulture);
            }
        }
        public static string L0800 {
            get {
                return ResourceManager.GetString("L0800", resourceCulture);
            }
        }
        public static string L0801 {
            get {
                return ResourceManager.GetString("L0801", resourceCulture);
            }
        }
        public static string L0802 {
            get {
                return ResourceManager.GetString("L0802", resourceCulture);
            }
        }
        public static string L0803 {
            get {
                return ResourceManager.GetString("L0803", resourceCulture);
            }
        }
        public static string L0804 {
            get {
                return ResourceManager.GetString("L0804", resourceCulture);
            }
        }
        public static string L0805 {
            get {
                return ResourceManager.GetString("L0805", resourceCulture);
            }
        }
        public static string L0806 {
            get {
                return ResourceManager.GetString("L0806", resourceCulture);
            }
        }
        public static string L0807 {
            get {
                return ResourceManager.GetString("L0807", resourceCulture);
            }
        }
        public static string L0808 {
            get {
                return ResourceManager.GetString("L0808", resourceCulture);
            }
        }
        public static string L0809 {
            get {
                return ResourceManager.GetString("L0809", resourceCulture);
            }
        }
        public static string L0810 {
            get {
                return ResourceManager.GetString("L0810", resourceCulture);
            }
        }
        public static string L0811 {
            get {
                return ResourceManager.GetString("L0811", resourceCulture);
            }
        }
        public static string L0812 {
            get {
                return ResourceManager.GetString("L0812", resourceCulture);
            }
        }
        public static string L0813 {
            get {
                return ResourceManager.GetString("L0813", resourceCulture);
            }
        }
        public static string L0814 {
            get {
                return ResourceManager.GetString("L0814", resourceCulture);
            }
        }
        public static string L0815 {
            get {
                return ResourceManager.GetString("L0815", resourceCulture);
            }
        }
        public static string L0816 {
            get {
                return ResourceManager.GetString("L0816", resourceCulture);
            }
        }
        public static string L0817 {
            get {
                return ResourceManager.GetString("L0817", resourceCulture);
            }
        }
        public static string L0818 {
            get {
                return ResourceManager.GetString("L0818", resourceCulture);
            }
        }
        public static string L0819 {
            get {
                return ResourceManager.GetString("L0819", resourceCulture);
            }
        }
        public static string L0820 {
            get {
                return ResourceManager.GetString("L0820", resourceCulture);
            }
        }
        public static string L0821 {
            get {
                return ResourceManager.GetString("L0821", resourceCulture);
            }
        }
        public static string L0822 {
            get {
                return ResourceManager.GetString("L0822", resourceCulture);
            }
        }
        public static string L0823 {
            get {
                return ResourceManager.GetString("L0823", resourceCulture);
            }
        }
        public static string L0824 {
            get {
                return ResourceManager.GetString("L0824", resourceCulture);
            }
        }
        public static string L0825 {
            get {
                return ResourceManager.GetString("L0825", resourceCulture);
            }
        }
        public static string L0826 {
            get {
                return ResourceManager.GetString("L0826", resourceCulture);
            }
        }
        public static string L0827 {
            get {
                return ResourceManager.GetString("L0827", resourceCulture);
            }
        }
        public static string L0828 {
            get {
                return ResourceManager.GetString("L0828", resourceCulture);
            }
        }
        public static string L0829 {
            get {
                return ResourceManager.GetString("L0829", resourceCulture);
            }
        }
        public static string L0830 {
            get {
                return ResourceManager.GetString("L0830", resourceCulture);
            }
        }
        public static string L0831 {
            get {
                return ResourceManager.GetString("L0831", resourceCulture);
            }
        }
        public static string L0832 {
            get {
                return ResourceManager.GetString("L0832", resourceCulture);
            }
        }
        public static string L0833 {
            get {
                return ResourceManager.GetString("L0833", resourceCulture);
            }
        }
        public static string L0834 {
            get {
                return ResourceManager.GetString("L0834", resourceCulture);
            }
        }
        public static string L0835 {
            get {
                return ResourceManager.GetString("L0835", resourceCulture);
            }
        }
        public static string L0836 {
            get {
                return ResourceManager.GetString("L0836", resourceCulture);
            }
        }
        public static string L0837 {
            get {
                return ResourceManager.GetString("L0837", resourceCulture);
            }
        }
        public static string L0838 {
            get {
                return ResourceManager.GetString("L0838", resourceCulture);
            }
        }
        public static string L0839 {
            get {
                return ResourceManager.GetString("L0839", resourceCulture);
            }
        }
        public static string L0840 {
            get {
                return ResourceManager.GetString("L0840", resourceCulture);
            }
        }
        public static string L0841 {
            get {
                return ResourceManager.GetString("L0841", resourceCulture);
            }
        }
        public static string L0842 {
            get {
                return ResourceManager.GetString("L0842", resourceCulture);
            }
        }
        public static string L0843 {
            get {
                return ResourceManager.GetString("L0843", resourceCulture);
            }
        }
        public static string L0844 {
            get {
                return ResourceManager.GetString("L0844", resourceCulture);
            }
        }
        public static string L0845 {
            get {
                return ResourceManager.GetString("L0845", resourceCulture);
            }
        }
        public static string L0846 {
            get {
                return ResourceManager.GetString("L0846", resourceCulture);
            }
        }
        public static string L0847 {
            get {
                return ResourceManager.GetString("L0847", resourceCulture);
            }
        }
        public static string L0848 {
            get {
                return ResourceManager.GetString("L0848", resourceCulture);
            }
        }
        public static string L0849 {
            get {
                return ResourceManager.GetString("L0849", resourceCulture);
            }
        }
        public static string L0850 {
            get {
                return ResourceManager.GetString("L0850", resourceCulture);
            }
        }
        public static string L0851 {
            get {
                return ResourceManager.GetString("L0851", resourceCulture);
            }
        }
        public static string L0852 {
            get {
                return ResourceManager.GetString("L0852", resourceCulture);
            }
        }
        public static string L0853 {
            get {
                return ResourceManager.GetString("L0853", resourceCulture);
            }
        }
        public static string L0854 {
            get {
                return ResourceManager.GetString("L0854", resourceCulture);
            }
        }
        public static string L0855 {
            get {
                return ResourceManager.GetString("L0855", resourceCulture);
            }
        }
        public static string L0856 {
            get {
                return ResourceManager.GetString("L0856", resourceCulture);
            }
        }
        public static string L0857 {
            get {
                return ResourceManager.GetString("L0857", resourceCulture);
            }
        }
        public static string L0858 {
            get {
                return ResourceManager.GetString("L0858", resourceCulture);
            }
        }
        public static string L0859 {
            get {
                return ResourceManager.GetString("L0859", resourceCulture);
            }
        }
        public static string L0860 {
            get {
                return ResourceManager.GetString("L0860", resourceCulture);
            }
        }
        public static string L0861 {
            get {
                return ResourceManager.GetString("L0861", resourceCulture);
            }
        }
        public static string L0862 {
            get {
                return ResourceManager.GetString("L0862", resourceCulture);
            }
        }
        public static string L0863 {
            get {
                return ResourceManager.GetString("L0863", resourceCulture);
            }
        }
        public static string L0864 {
            get {
                return ResourceManager.GetString("L0864", resourceCulture);
            }
        }
        public static string L0865 {
            get {
                return ResourceManager.GetString("L0865", resourceCulture);
            }
        }
        public static string L0866 {
            get {
                return ResourceManager.GetString("L0866", resourceCulture);
            }
        }
        public static string L0867 {
            get {
                return ResourceManager.GetString("L0867", resourceCulture);
            }
        }
        public static string L0868 {
            get {
                return ResourceManager.GetString("L0868", resourceCulture);
            }
        }
    }
}
