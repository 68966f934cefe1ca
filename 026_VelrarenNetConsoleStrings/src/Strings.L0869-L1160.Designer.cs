namespace Velraren.Net.Console.Strings {
    using System;

    public partial class Strings {
        
        public static string L0869 {
            get {
                return ResourceManager.GetString("L0869", resourceCulture);
            }
        }
        
        public static string L0870 {
            get {
                return ResourceManager.GetString("L0870", resourceCulture);
            }
        }
        
        public static string L0871 {
            get {
                return ResourceManager.GetString("L0871", resourceCulture);
            }
        }
        
        public static string L0872 {
            get {
                return ResourceManager.GetString("L0872", resourceCulture);
            }
        }
        
        public static string L0873 {
            get {
                return ResourceManager.GetString("L0873", resourceCulture);
            }
        }
        
        public static string L0874 {
            get {
                return ResourceManager.GetString("L0874", resourceCulture);
            }
        }
        
        public static string L0875 {
            get {
                return ResourceManager.GetString("L0875", resourceCulture);
            }
        }
        
        public static string L0876 {
            get {
                return ResourceManager.GetString("L0876", resourceCulture);
            }
        }
        
        public static string L0877 {
            get {
                return ResourceManager.GetString("L0877", resourceCulture);
            }
        }
        
        public static string L0878 {
            get {
                return ResourceManager.GetString("L0878", resourceCulture);
            }
        }
        
        public static string L0879 {
            get {
                return ResourceManager.GetString("L0879", resourceCulture);
            }
        }
        
        public static string L0880 {
            get {
                return ResourceManager.GetString("L0880", resourceCulture);
            }
        }
        
        public static string L0881 {
            get {
                return ResourceManager.GetString("L0881", resourceCulture);
            }
        }
        
        public static string L0882 {
            get {
                return ResourceManager.GetString("L0882", resourceCulture);
            }
        }
        
        public static string L0883 {
            get {
                return ResourceManager.GetString("L0883", resourceCulture);
            }
        }
        
        public static string L0884 {
            get {
                return ResourceManager.GetString("L0884", resourceCulture);
            }
        }
        
        public static string L0885 {
            get {
                return ResourceManager.GetString("L0885", resourceCulture);
            }
        }
        
        public static string L0886 {
            get {
                return ResourceManager.GetString("L0886", resourceCulture);
            }
        }
        
        public static string L0887 {
            get {
                return ResourceManager.GetString("L0887", resourceCulture);
            }
        }
        
        public static string L0888 {
            get {
                return ResourceManager.GetString("L0888", resourceCulture);
            }
        }
        
        public static string L0889 {
            get {
                return ResourceManager.GetString("L0889", resourceCulture);
            }
        }
        
        public static string L0890 {
            get {
                return ResourceManager.GetString("L0890", resourceCulture);
            }
        }
        
        public static string L0891 {
            get {
                return ResourceManager.GetString("L0891", resourceCulture);
            }
        }
        
        public static string L0892 {
            get {
                return ResourceManager.GetString("L0892", resourceCulture);
            }
        }
        
        public static string L0893 {
            get {
                return ResourceManager.GetString("L0893", resourceCulture);
            }
        }
        
        public static string L0894 {
            get {
                return ResourceManager.GetString("L0894", resourceCulture);
            }
        }
        
        public static string L0895 {
            get {
                return ResourceManager.GetString("L0895", resourceCulture);
            }
        }
        
        public static string L0896 {
            get {
                return ResourceManager.GetString("L0896", resourceCulture);
            }
        }
        
        public static string L0897 {
            get {
                return ResourceManager.GetString("L0897", resourceCulture);
            }
        }
        
        public static string L0898 {
            get {
                return ResourceManager.GetString("L0898", resourceCulture);
            }
        }
        
        public static string L0899 {
            get {
                return ResourceManager.GetString("L0899", resourceCulture);
            }
        }
        
        public static string L0900 {
            get {
                return ResourceManager.GetString("L0900", resourceCulture);
            }
        }
        
        public static string L0901 {
            get {
                return ResourceManager.GetString("L0901", resourceCulture);
            }
        }
        
        public static string L0902 {
            get {
                return ResourceManager.GetString("L0902", resourceCulture);
            }
        }
        
        public static string L0903 {
            get {
                return ResourceManager.GetString("L0903", resourceCulture);
            }
        }
        
        public static string L0904 {
            get {
                return ResourceManager.GetString("L0904", resourceCulture);
            }
        }
        
        public static string L0905 {
            get {
                return ResourceManager.GetString("L0905", resourceCulture);
            }
        }
        
        public static string L0906 {
            get {
                return ResourceManager.GetString("L0906", resourceCulture);
            }
        }
        
        public static string L0907 {
            get {
                return ResourceManager.GetString("L0907", resourceCulture);
            }
        }
        
        public static string L0908 {
            get {
                return ResourceManager.GetString("L0908", resourceCulture);
            }
        }
        
        public static string L0909 {
            get {
                return ResourceManager.GetString("L0909", resourceCulture);
            }
        }
        
        public static string L0910 {
            get {
                return ResourceManager.GetString("L0910", resourceCulture);
            }
        }
        
        public static string L0911 {
            get {
                return ResourceManager.GetString("L0911", resourceCulture);
            }
        }
        
        public static string L0912 {
            get {
                return ResourceManager.GetString("L0912", resourceCulture);
            }
        }
        
        public static string L0913 {
            get {
                return ResourceManager.GetString("L0913", resourceCulture);
            }
        }
        
        public static string L0914 {
            get {
                return ResourceManager.GetString("L0914", resourceCulture);
            }
        }
        
        public static string L0915 {
            get {
                return ResourceManager.GetString("L0915", resourceCulture);
            }
        }
        
        public static string L0916 {
            get {
                return ResourceManager.GetString("L0916", resourceCulture);
            }
        }
        
        public static string L0917 {
            get {
                return ResourceManager.GetString("L0917", resourceCulture);
            }
        }
        
        public static string L0918 {
            get {
                return ResourceManager.GetString("L0918", resourceCulture);
            }
        }
        
        public static string L0919 {
            get {
                return ResourceManager.GetString("L0919", resourceCulture);
            }
        }
        
        public static string L0920 {
            get {
                return ResourceManager.GetString("L0920", resourceCulture);
            }
        }
        
        public static string L0921 {
            get {
                return ResourceManager.GetString("L0921", resourceCulture);
            }
        }
        
        public static string L0922 {
            get {
                return ResourceManager.GetString("L0922", resourceCulture);
            }
        }
        
        public static string L0923 {
            get {
                return ResourceManager.GetString("L0923", resourceCulture);
            }
        }
        
        public static string L0924 {
            get {
                return ResourceManager.GetString("L0924", resourceCulture);
            }
        }
        
        public static string L0925 {
            get {
                return ResourceManager.GetString("L0925", resourceCulture);
            }
        }
        
        public static string L0926 {
            get {
                return ResourceManager.GetString("L0926", resourceCulture);
            }
        }
        
        public static string L0927 {
            get {
                return ResourceManager.GetString("L0927", resourceCulture);
            }
        }
        
        public static string L0928 {
            get {
                return ResourceManager.GetString("L0928", resourceCulture);
            }
        }
        
        public static string L0929 {
            get {
                return ResourceManager.GetString("L0929", resourceCulture);
            }
        }
        
        public static string L0930 {
            get {
                return ResourceManager.GetString("L0930", resourceCulture);
            }
        }
        
        public static string L0931 {
            get {
                return ResourceManager.GetString("L0931", resourceCulture);
            }
        }
        
        public static string L0932 {
            get {
                return ResourceManager.GetString("L0932", resourceCulture);
            }
        }
        
        public static string L0933 {
            get {
                return ResourceManager.GetString("L0933", resourceCulture);
            }
        }
        
        public static string L0934 {
            get {
                return ResourceManager.GetString("L0934", resourceCulture);
            }
        }
        
        public static string L0935 {
            get {
                return ResourceManager.GetString("L0935", resourceCulture);
            }
        }
        
        public static string L0936 {
            get {
                return ResourceManager.GetString("L0936", resourceCulture);
            }
        }
        
        public static string L0937 {
            get {
                return ResourceManager.GetString("L0937", resourceCulture);
            }
        }
        
        public static string L0938 {
            get {
                return ResourceManager.GetString("L0938", resourceCulture);
            }
        }
        
        public static string L0939 {
            get {
                return ResourceManager.GetString("L0939", resourceCulture);
            }
        }
        
        public static string L0940 {
            get {
                return ResourceManager.GetString("L0940", resourceCulture);
            }
        }
        
        public static string L0941 {
            get {
                return ResourceManager.GetString("L0941", resourceCulture);
            }
        }
        
        public static string L0942 {
            get {
                return ResourceManager.GetString("L0942", resourceCulture);
            }
        }
        
        public static string L0943 {
            get {
                return ResourceManager.GetString("L0943", resourceCulture);
            }
        }
        
        public static string L0944 {
            get {
                return ResourceManager.GetString("L0944", resourceCulture);
            }
        }
        
        public static string L0945 {
            get {
                return ResourceManager.GetString("L0945", resourceCulture);
            }
        }
        
        public static string L0946 {
            get {
                return ResourceManager.GetString("L0946", resourceCulture);
            }
        }
        
        public static string L0947 {
            get {
                return ResourceManager.GetString("L0947", resourceCulture);
            }
        }
        
        public static string L0948 {
            get {
                return ResourceManager.GetString("L0948", resourceCulture);
            }
        }
        
        public static string L0949 {
            get {
                return ResourceManager.GetString("L0949", resourceCulture);
            }
        }
        
        public static string L0950 {
            get {
                return ResourceManager.GetString("L0950", resourceCulture);
            }
        }
        
        public static string L0951 {
            get {
                return ResourceManager.GetString("L0951", resourceCulture);
            }
        }
        
        public static string L0952 {
            get {
                return ResourceManager.GetString("L0952", resourceCulture);
            }
        }
        
        public static string L0953 {
            get {
                return ResourceManager.GetString("L0953", resourceCulture);
            }
        }
        
        public static string L0954 {
            get {
                return ResourceManager.GetString("L0954", resourceCulture);
            }
        }
        
        public static string L0955 {
            get {
                return ResourceManager.GetString("L0955", resourceCulture);
            }
        }
        
        public static string L0956 {
            get {
                return ResourceManager.GetString("L0956", resourceCulture);
            }
        }
        
        public static string L0957 {
            get {
                return ResourceManager.GetString("L0957", resourceCulture);
            }
        }
        
        public static string L0958 {
            get {
                return ResourceManager.GetString("L0958", resourceCulture);
            }
        }
        
        public static string L0959 {
            get {
                return ResourceManager.GetString("L0959", resourceCulture);
            }
        }
        
        public static string L0960 {
            get {
                return ResourceManager.GetString("L0960", resourceCulture);
            }
        }
        
        public static string L0961 {
            get {
                return ResourceManager.GetString("L0961", resourceCulture);
            }
        }
        
        public static string L0962 {
            get {
                return ResourceManager.GetString("L0962", resourceCulture);
            }
        }
        
        public static string L0963 {
            get {
                return ResourceManager.GetString("L0963", resourceCulture);
            }
        }
        
        public static string L0964 {
            get {
                return ResourceManager.GetString("L0964", resourceCulture);
            }
        }
        
        public static string L0965 {
            get {
                return ResourceManager.GetString("L0965", resourceCulture);
            }
        }
        
        public static string L0966 {
            get {
                return ResourceManager.GetString("L0966", resourceCulture);
            }
        }
        
        public static string L0967 {
            get {
                return ResourceManager.GetString("L0967", resourceCulture);
            }
        }
        
        public static string L0968 {
            get {
                return ResourceManager.GetString("L0968", resourceCulture);
            }
        }
        
        public static string L0969 {
            get {
                return ResourceManager.GetString("L0969", resourceCulture);
            }
        }
        
        public static string L0970 {
            get {
                return ResourceManager.GetString("L0970", resourceCulture);
            }
        }
        
        public static string L0971 {
            get {
                return ResourceManager.GetString("L0971", resourceCulture);
            }
        }
        
        public static string L0972 {
            get {
                return ResourceManager.GetString("L0972", resourceCulture);
            }
        }
        
        public static string L0973 {
            get {
                return ResourceManager.GetString("L0973", resourceCulture);
            }
        }
        
        public static string L0974 {
            get {
                return ResourceManager.GetString("L0974", resourceCulture);
            }
        }
        
        public static string L0975 {
            get {
                return ResourceManager.GetString("L0975", resourceCulture);
            }
        }
        
        public static string L0976 {
            get {
                return ResourceManager.GetString("L0976", resourceCulture);
            }
        }
        
        public static string L0977 {
            get {
                return ResourceManager.GetString("L0977", resourceCulture);
            }
        }
        
        public static string L0978 {
            get {
                return ResourceManager.GetString("L0978", resourceCulture);
            }
        }
        
        public static string L0979 {
            get {
                return ResourceManager.GetString("L0979", resourceCulture);
            }
        }
        
        public static string L0980 {
            get {
                return ResourceManager.GetString("L0980", resourceCulture);
            }
        }
        
        public static string L0981 {
            get {
                return ResourceManager.GetString("L0981", resourceCulture);
            }
        }
        
        public static string L0982 {
            get {
                return ResourceManager.GetString("L0982", resourceCulture);
            }
        }
        
        public static string L0983 {
            get {
                return ResourceManager.GetString("L0983", resourceCulture);
            }
        }
        
        public static string L0984 {
            get {
                return ResourceManager.GetString("L0984", resourceCulture);
            }
        }
        
        public static string L0985 {
            get {
                return ResourceManager.GetString("L0985", resourceCulture);
            }
        }
        
        public static string L0986 {
            get {
                return ResourceManager.GetString("L0986", resourceCulture);
            }
        }
        
        public static string L0987 {
            get {
                return ResourceManager.GetString("L0987", resourceCulture);
            }
        }
        
        public static string L0988 {
            get {
                return ResourceManager.GetString("L0988", resourceCulture);
            }
        }
        
        public static string L0989 {
            get {
                return ResourceManager.GetString("L0989", resourceCulture);
            }
        }
        
        public static string L0990 {
            get {
                return ResourceManager.GetString("L0990", resourceCulture);
            }
        }
        
        public static string L0991 {
            get {
                return ResourceManager.GetString("L0991", resourceCulture);
            }
        }
        
        public static string L0992 {
            get {
                return ResourceManager.GetString("L0992", resourceCulture);
            }
        }
        
        public static string L0993 {
            get {
                return ResourceManager.GetString("L0993", resourceCulture);
            }
        }
        
        public static string L0994 {
            get {
                return ResourceManager.GetString("L0994", resourceCulture);
            }
        }
        
        public static string L0995 {
            get {
                return ResourceManager.GetString("L0995", resourceCulture);
            }
        }
        
        public static string L0996 {
            get {
                return ResourceManager.GetString("L0996", resourceCulture);
            }
        }
        
        public static string L0997 {
            get {
                return ResourceManager.GetString("L0997", resourceCulture);
            }
        }
        
        public static string L0998 {
            get {
                return ResourceManager.GetString("L0998", resourceCulture);
            }
        }
        
        public static string L0999 {
            get {
                return ResourceManager.GetString("L0999", resourceCulture);
            }
        }
        
        public static string L1000 {
            get {
                return ResourceManager.GetString("L1000", resourceCulture);
            }
        }
        
        public static string L1001 {
            get {
                return ResourceManager.GetString("L1001", resourceCulture);
            }
        }
        
        public static string L1002 {
            get {
                return ResourceManager.GetString("L1002", resourceCulture);
            }
        }
        
        public static string L1003 {
            get {
                return ResourceManager.GetString("L1003", resourceCulture);
            }
        }
        
        public static string L1004 {
            get {
                return ResourceManager.GetString("L1004", resourceCulture);
            }
        }
        
        public static string L1005 {
            get {
                return ResourceManager.GetString("L1005", resourceCulture);
            }
        }
        
        public static string L1006 {
            get {
                return ResourceManager.GetString("L1006", resourceCulture);
            }
        }
        
        public static string L1007 {
            get {
                return ResourceManager.GetString("L1007", resourceCulture);
            }
        }
        
        public static string L1008 {
            get {
                return ResourceManager.GetString("L1008", resourceCulture);
            }
        }
        
        public static string L1009 {
            get {
                return ResourceManager.GetString("L1009", resourceCulture);
            }
        }
        
        public static string L1010 {
            get {
                return ResourceManager.GetString("L1010", resourceCulture);
            }
        }
        
        public static string L1011 {
            get {
                return ResourceManager.GetString("L1011", resourceCulture);
            }
        }
        
        public static string L1012 {
            get {
                return ResourceManager.GetString("L1012", resourceCulture);
            }
        }
        
        public static string L1013 {
            get {
                return ResourceManager.GetString("L1013", resourceCulture);
            }
        }
        
        public static string L1014 {
            get {
                return ResourceManager.GetString("L1014", resourceCulture);
            }
        }
        
        public static string L1015 {
            get {
                return ResourceManager.GetString("L1015", resourceCulture);
            }
        }
        
        public static string L1016 {
            get {
                return ResourceManager.GetString("L1016", resourceCulture);
            }
        }
        
        public static string L1017 {
            get {
                return ResourceManager.GetString("L1017", resourceCulture);
            }
        }
        
        public static string L1018 {
            get {
                return ResourceManager.GetString("L1018", resourceCulture);
            }
        }
        
        public static string L1019 {
            get {
                return ResourceManager.GetString("L1019", resourceCulture);
            }
        }
        
        public static string L1020 {
            get {
                return ResourceManager.GetString("L1020", resourceCulture);
            }
        }
        
        public static string L1021 {
            get {
                return ResourceManager.GetString("L1021", resourceCulture);
            }
        }
        
        public static string L1022 {
            get {
                return ResourceManager.GetString("L1022", resourceCulture);
            }
        }
        
        public static string L1023 {
            get {
                return ResourceManager.GetString("L1023", resourceCulture);
            }
        }
        
        public static string L1024 {
            get {
                return ResourceManager.GetString("L1024", resourceCulture);
            }
        }
        
        public static string L1025 {
            get {
                return ResourceManager.GetString("L1025", resourceCulture);
            }
        }
        
        public static string L1026 {
            get {
                return ResourceManager.GetString("L1026", resourceCulture);
            }
        }
        
        public static string L1027 {
            get {
                return ResourceManager.GetString("L1027", resourceCulture);
            }
        }
        
        public static string L1028 {
            get {
                return ResourceManager.GetString("L1028", resourceCulture);
            }
        }
        
        public static string L1029 {
            get {
                return ResourceManager.GetString("L1029", resourceCulture);
            }
        }
        
        public static string L1030 {
            get {
                return ResourceManager.GetString("L1030", resourceCulture);
            }
        }
        
        public static string L1031 {
            get {
                return ResourceManager.GetString("L1031", resourceCulture);
            }
        }
        
        public static string L1032 {
            get {
                return ResourceManager.GetString("L1032", resourceCulture);
            }
        }
        
        public static string L1033 {
            get {
                return ResourceManager.GetString("L1033", resourceCulture);
            }
        }
        
        public static string L1034 {
            get {
                return ResourceManager.GetString("L1034", resourceCulture);
            }
        }
        
        public static string L1035 {
            get {
                return ResourceManager.GetString("L1035", resourceCulture);
            }
        }
        
        public static string L1036 {
            get {
                return ResourceManager.GetString("L1036", resourceCulture);
            }
        }
        
        public static string L1037 {
            get {
                return ResourceManager.GetString("L1037", resourceCulture);
            }
        }
        
        public static string L1038 {
            get {
                return ResourceManager.GetString("L1038", resourceCulture);
            }
        }
        
        public static string L1039 {
            get {
                return ResourceManager.GetString("L1039", resourceCulture);
            }
        }
        
        public static string L1040 {
            get {
                return ResourceManager.GetString("L1040", resourceCulture);
            }
        }
        
        public static string L1041 {
            get {
                return ResourceManager.GetString("L1041", resourceCulture);
            }
        }
        
        public static string L1042 {
            get {
                return ResourceManager.GetString("L1042", resourceCulture);
            }
        }
        
        public static string L1043 {
            get {
                return ResourceManager.GetString("L1043", resourceCulture);
            }
        }
        
        public static string L1044 {
            get {
                return ResourceManager.GetString("L1044", resourceCulture);
            }
        }
        
        public static string L1045 {
            get {
                return ResourceManager.GetString("L1045", resourceCulture);
            }
        }
        
        public static string L1046 {
            get {
                return ResourceManager.GetString("L1046", resourceCulture);
            }
        }
        
        public static string L1047 {
            get {
                return ResourceManager.GetString("L1047", resourceCulture);
            }
        }
        
        public static string L1048 {
            get {
                return ResourceManager.GetString("L1048", resourceCulture);
            }
        }
        
        public static string L1049 {
            get {
                return ResourceManager.GetString("L1049", resourceCulture);
            }
        }
        
        public static string L1050 {
            get {
                return ResourceManager.GetString("L1050", resourceCulture);
            }
        }
        
        public static string L1051 {
            get {
                return ResourceManager.GetString("L1051", resourceCulture);
            }
        }
        
        public static string L1052 {
            get {
                return ResourceManager.GetString("L1052", resourceCulture);
            }
        }
        
        public static string L1053 {
            get {
                return ResourceManager.GetString("L1053", resourceCulture);
            }
        }
        
        public static string L1054 {
            get {
                return ResourceManager.GetString("L1054", resourceCulture);
            }
        }
        
        public static string L1055 {
            get {
                return ResourceManager.GetString("L1055", resourceCulture);
            }
        }
        
        public static string L1056 {
            get {
                return ResourceManager.GetString("L1056", resourceCulture);
            }
        }
        
        public static string L1057 {
            get {
                return ResourceManager.GetString("L1057", resourceCulture);
            }
        }
        
        public static string L1058 {
            get {
                return ResourceManager.GetString("L1058", resourceCulture);
            }
        }
        
        public static string L1059 {
            get {
                return ResourceManager.GetString("L1059", resourceCulture);
            }
        }
        
        public static string L1060 {
            get {
                return ResourceManager.GetString("L1060", resourceCulture);
            }
        }
        
        public static string L1061 {
            get {
                return ResourceManager.GetString("L1061", resourceCulture);
            }
        }
        
        public static string L1062 {
            get {
                return ResourceManager.GetString("L1062", resourceCulture);
            }
        }
        
        public static string L1063 {
            get {
                return ResourceManager.GetString("L1063", resourceCulture);
            }
        }
        
        public static string L1064 {
            get {
                return ResourceManager.GetString("L1064", resourceCulture);
            }
        }
        
        public static string L1065 {
            get {
                return ResourceManager.GetString("L1065", resourceCulture);
            }
        }
        
        public static string L1066 {
            get {
                return ResourceManager.GetString("L1066", resourceCulture);
            }
        }
        
        public static string L1067 {
            get {
                return ResourceManager.GetString("L1067", resourceCulture);
            }
        }
        
        public static string L1068 {
            get {
                return ResourceManager.GetString("L1068", resourceCulture);
            }
        }
        
        public static string L1069 {
            get {
                return ResourceManager.GetString("L1069", resourceCulture);
            }
        }
        
        public static string L1070 {
            get {
                return ResourceManager.GetString("L1070", resourceCulture);
            }
        }
        
        public static string L1071 {
            get {
                return ResourceManager.GetString("L1071", resourceCulture);
            }
        }
        
        public static string L1072 {
            get {
                return ResourceManager.GetString("L1072", resourceCulture);
            }
        }
        
        public static string L1073 {
            get {
                return ResourceManager.GetString("L1073", resourceCulture);
            }
        }
        
        public static string L1074 {
            get {
                return ResourceManager.GetString("L1074", resourceCulture);
            }
        }
        
        public static string L1075 {
            get {
                return ResourceManager.GetString("L1075", resourceCulture);
            }
        }
        
        public static string L1076 {
            get {
                return ResourceManager.GetString("L1076", resourceCulture);
            }
        }
        
        public static string L1077 {
            get {
                return ResourceManager.GetString("L1077", resourceCulture);
            }
        }
        
        public static string L1078 {
            get {
                return ResourceManager.GetString("L1078", resourceCulture);
            }
        }
        
        public static string L1079 {
            get {
                return ResourceManager.GetString("L1079", resourceCulture);
            }
        }
        
        public static string L1080 {
            get {
                return ResourceManager.GetString("L1080", resourceCulture);
            }
        }
        
        public static string L1081 {
            get {
                return ResourceManager.GetString("L1081", resourceCulture);
            }
        }
        
        public static string L1082 {
            get {
                return ResourceManager.GetString("L1082", resourceCulture);
            }
        }
        
        public static string L1083 {
            get {
                return ResourceManager.GetString("L1083", resourceCulture);
            }
        }
        
        public static string L1084 {
            get {
                return ResourceManager.GetString("L1084", resourceCulture);
            }
        }
        
        public static string L1085 {
            get {
                return ResourceManager.GetString("L1085", resourceCulture);
            }
        }
        
        public static string L1086 {
            get {
                return ResourceManager.GetString("L1086", resourceCulture);
            }
        }
        
        public static string L1087 {
            get {
                return ResourceManager.GetString("L1087", resourceCulture);
            }
        }
        
        public static string L1088 {
            get {
                return ResourceManager.GetString("L1088", resourceCulture);
            }
        }
        
        public static string L1089 {
            get {
                return ResourceManager.GetString("L1089", resourceCulture);
            }
        }
        
        public static string L1090 {
            get {
                return ResourceManager.GetString("L1090", resourceCulture);
            }
        }
        
        public static string L1091 {
            get {
                return ResourceManager.GetString("L1091", resourceCulture);
            }
        }
        
        public static string L1092 {
            get {
                return ResourceManager.GetString("L1092", resourceCulture);
            }
        }
        
        public static string L1093 {
            get {
                return ResourceManager.GetString("L1093", resourceCulture);
            }
        }
        
        public static string L1094 {
            get {
                return ResourceManager.GetString("L1094", resourceCulture);
            }
        }
        
        public static string L1095 {
            get {
                return ResourceManager.GetString("L1095", resourceCulture);
            }
        }
        
        public static string L1096 {
            get {
                return ResourceManager.GetString("L1096", resourceCulture);
            }
        }
        
        public static string L1097 {
            get {
                return ResourceManager.GetString("L1097", resourceCulture);
            }
        }
        
        public static string L1098 {
            get {
                return ResourceManager.GetString("L1098", resourceCulture);
            }
        }
        
        public static string L1099 {
            get {
                return ResourceManager.GetString("L1099", resourceCulture);
            }
        }
        
        public static string L1100 {
            get {
                return ResourceManager.GetString("L1100", resourceCulture);
            }
        }
        
        public static string L1101 {
            get {
                return ResourceManager.GetString("L1101", resourceCulture);
            }
        }
        
        public static string L1102 {
            get {
                return ResourceManager.GetString("L1102", resourceCulture);
            }
        }
        
        public static string L1103 {
            get {
                return ResourceManager.GetString("L1103", resourceCulture);
            }
        }
        
        public static string L1104 {
            get {
                return ResourceManager.GetString("L1104", resourceCulture);
            }
        }
        
        public static string L1105 {
            get {
                return ResourceManager.GetString("L1105", resourceCulture);
            }
        }
        
        public static string L1106 {
            get {
                return ResourceManager.GetString("L1106", resourceCulture);
            }
        }
        
        public static string L1107 {
            get {
                return ResourceManager.GetString("L1107", resourceCulture);
            }
        }
        
        public static string L1108 {
            get {
                return ResourceManager.GetString("L1108", resourceCulture);
            }
        }
        
        public static string L1109 {
            get {
                return ResourceManager.GetString("L1109", resourceCulture);
            }
        }
        
        public static string L1110 {
            get {
                return ResourceManager.GetString("L1110", resourceCulture);
            }
        }
        
        public static string L1111 {
            get {
                return ResourceManager.GetString("L1111", resourceCulture);
            }
        }
        
        public static string L1112 {
            get {
                return ResourceManager.GetString("L1112", resourceCulture);
            }
        }
        
        public static string L1113 {
            get {
                return ResourceManager.GetString("L1113", resourceCulture);
            }
        }
        
        public static string L1114 {
            get {
                return ResourceManager.GetString("L1114", resourceCulture);
            }
        }
        
        public static string L1115 {
            get {
                return ResourceManager.GetString("L1115", resourceCulture);
            }
        }
        
        public static string L1116 {
            get {
                return ResourceManager.GetString("L1116", resourceCulture);
            }
        }
        
        public static string L1117 {
            get {
                return ResourceManager.GetString("L1117", resourceCulture);
            }
        }
        
        public static string L1118 {
            get {
                return ResourceManager.GetString("L1118", resourceCulture);
            }
        }
        
        public static string L1119 {
            get {
                return ResourceManager.GetString("L1119", resourceCulture);
            }
        }
        
        public static string L1120 {
            get {
                return ResourceManager.GetString("L1120", resourceCulture);
            }
        }
        
        public static string L1121 {
            get {
                return ResourceManager.GetString("L1121", resourceCulture);
            }
        }
        
        public static string L1122 {
            get {
                return ResourceManager.GetString("L1122", resourceCulture);
            }
        }
        
        public static string L1123 {
            get {
                return ResourceManager.GetString("L1123", resourceCulture);
            }
        }
        
        public static string L1124 {
            get {
                return ResourceManager.GetString("L1124", resourceCulture);
            }
        }
        
        public static string L1125 {
            get {
                return ResourceManager.GetString("L1125", resourceCulture);
            }
        }
        
        public static string L1126 {
            get {
                return ResourceManager.GetString("L1126", resourceCulture);
            }
        }
        
        public static string L1127 {
            get {
                return ResourceManager.GetString("L1127", resourceCulture);
            }
        }
        
        public static string L1128 {
            get {
                return ResourceManager.GetString("L1128", resourceCulture);
            }
        }
        
        public static string L1129 {
            get {
                return ResourceManager.GetString("L1129", resourceCulture);
            }
        }
        
        public static string L1130 {
            get {
                return ResourceManager.GetString("L1130", resourceCulture);
            }
        }
        
        public static string L1131 {
            get {
                return ResourceManager.GetString("L1131", resourceCulture);
            }
        }
        
        public static string L1132 {
            get {
                return ResourceManager.GetString("L1132", resourceCulture);
            }
        }
        
        public static string L1133 {
            get {
                return ResourceManager.GetString("L1133", resourceCulture);
            }
        }
        
        public static string L1134 {
            get {
                return ResourceManager.GetString("L1134", resourceCulture);
            }
        }
        
        public static string L1135 {
            get {
                return ResourceManager.GetString("L1135", resourceCulture);
            }
        }
        
        public static string L1136 {
            get {
                return ResourceManager.GetString("L1136", resourceCulture);
            }
        }
        
        public static string L1137 {
            get {
                return ResourceManager.GetString("L1137", resourceCulture);
            }
        }
        
        public static string L1138 {
            get {
                return ResourceManager.GetString("L1138", resourceCulture);
            }
        }
        
        public static string L1139 {
            get {
                return ResourceManager.GetString("L1139", resourceCulture);
            }
        }
        
        public static string L1140 {
            get {
                return ResourceManager.GetString("L1140", resourceCulture);
            }
        }
        
        public static string L1141 {
            get {
                return ResourceManager.GetString("L1141", resourceCulture);
            }
        }
        
        public static string L1142 {
            get {
                return ResourceManager.GetString("L1142", resourceCulture);
            }
        }
        
        public static string L1143 {
            get {
                return ResourceManager.GetString("L1143", resourceCulture);
            }
        }
        
        public static string L1144 {
            get {
                return ResourceManager.GetString("L1144", resourceCulture);
            }
        }
        
        public static string L1145 {
            get {
                return ResourceManager.GetString("L1145", resourceCulture);
            }
        }
        
        public static string L1146 {
            get {
                return ResourceManager.GetString("L1146", resourceCulture);
            }
        }
        
        public static string L1147 {
            get {
                return ResourceManager.GetString("L1147", resourceCulture);
            }
        }
        
        public static string L1148 {
            get {
                return ResourceManager.GetString("L1148", resourceCulture);
            }
        }
        
        public static string L1149 {
            get {
                return ResourceManager.GetString("L1149", resourceCulture);
            }
        }
        
        public static string L1150 {
            get {
                return ResourceManager.GetString("L1150", resourceCulture);
            }
        }
        
        public static string L1151 {
            get {
                return ResourceManager.GetString("L1151", resourceCulture);
            }
        }
        
        public static string L1152 {
            get {
                return ResourceManager.GetString("L1152", resourceCulture);
            }
        }
        
        public static string L1153 {
            get {
                return ResourceManager.GetString("L1153", resourceCulture);
            }
        }
        
        public static string L1154 {
            get {
                return ResourceManager.GetString("L1154", resourceCulture);
            }
        }
        
        public static string L1155 {
            get {
                return ResourceManager.GetString("L1155", resourceCulture);
            }
        }
        
        public static string L1156 {
            get {
                return ResourceManager.GetString("L1156", resourceCulture);
            }
        }
        
        public static string L1157 {
            get {
                return ResourceManager.GetString("L1157", resourceCulture);
            }
        }
        
        public static string L1158 {
            get {
                return ResourceManager.GetString("L1158", resourceCulture);
            }
        }
        
        public static string L1159 {
            get {
                return ResourceManager.GetString("L1159", resourceCulture);
            }
        }
        
        public static string L1160 {
            get {
                return ResourceManager.GetString("L1160", resourceCulture);
            }
        }
    }
}
