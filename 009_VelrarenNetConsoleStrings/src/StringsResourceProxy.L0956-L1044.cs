using System;
using System.Windows;

namespace Velraren.Net.Console.Strings
{
	public partial class StringsResourceProxy : System.ComponentModel.INotifyPropertyChanged
	{
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0956
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0956; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0957
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0957; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0958
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0958; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0959
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0959; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0960
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0960; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0961
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0961; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0962
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0962; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0963
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0963; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0964
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0964; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0965
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0965; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0966
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0966; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0967
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0967; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0968
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0968; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0969
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0969; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0970
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0970; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0971
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0971; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0972
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0972; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0973
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0973; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0974
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0974; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0975
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0975; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0976
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0976; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0977
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0977; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0978
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0978; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0979
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0979; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0980
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0980; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0981
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0981; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0982
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0982; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0983
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0983; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0984
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0984; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0985
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0985; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0986
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0986; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0987
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0987; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0988
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0988; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0989
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0989; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0990
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0990; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0991
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0991; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0992
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0992; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0993
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0993; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0994
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0994; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0995
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0995; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0996
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0996; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0997
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0997; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0998
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0998; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L0999
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L0999; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1000
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1000; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1001
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1001; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1002
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1002; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1003
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1003; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1004
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1004; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1005
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1005; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1006
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1006; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1007
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1007; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1008
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1008; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1009
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1009; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1010
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1010; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1011
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1011; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1012
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1012; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1013
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1013; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1014
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1014; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1015
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1015; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1016
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1016; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1017
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1017; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1018
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1018; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1019
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1019; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1020
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1020; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1021
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1021; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1022
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1022; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1023
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1023; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1024
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1024; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1025
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1025; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1026
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1026; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1027
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1027; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1028
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1028; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1029
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1029; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1030
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1030; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1031
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1031; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1032
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1032; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1033
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1033; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1034
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1034; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1035
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1035; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1036
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1036; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1037
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1037; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1038
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1038; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1039
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1039; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1040
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1040; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1041
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1041; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1042
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1042; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1043
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1043; 
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("ResXProxy Generator Template", "1.0.3977.0")]
		public string L1044
		{
			get
			{
                return global::Velraren.Net.Console.Strings.Strings.L1044; 
			}
		}
		
        /// <summary>
        /// Raises the PropertyChanged event for the specified property
        /// </summary>
        /// <param name="propertyName">Name of the property</param>.
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if(handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Call this method if you need to update all properties in one go (e.g. change of culture)
        /// </summary>
        public void RefreshAll()
        {
              RaisePropertyChanged(string.Empty);
        }

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
	}
}
