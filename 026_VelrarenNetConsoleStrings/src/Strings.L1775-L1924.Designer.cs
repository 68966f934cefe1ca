namespace Velraren.Net.Console.Strings {
    public partial class Strings {

        public static string L1775 {
            get {
                return ResourceManager.GetString("L1775", resourceCulture);
            }
        }

        public static string L1776 {
            get {
                return ResourceManager.GetString("L1776", resourceCulture);
            }
        }

        public static string L1777 {
            get {
                return ResourceManager.GetString("L1777", resourceCulture);
            }
        }

        public static string L1778 {
            get {
                return ResourceManager.GetString("L1778", resourceCulture);
            }
        }

        public static string L1779 {
            get {
                return ResourceManager.GetString("L1779", resourceCulture);
            }
        }

        public static string L1780 {
            get {
                return ResourceManager.GetString("L1780", resourceCulture);
            }
        }

        public static string L1781 {
            get {
                return ResourceManager.GetString("L1781", resourceCulture);
            }
        }

        public static string L1782 {
            get {
                return ResourceManager.GetString("L1782", resourceCulture);
            }
        }

        public static string L1783 {
            get {
                return ResourceManager.GetString("L1783", resourceCulture);
            }
        }

        public static string L1784 {
            get {
                return ResourceManager.GetString("L1784", resourceCulture);
            }
        }

        public static string L1785 {
            get {
                return ResourceManager.GetString("L1785", resourceCulture);
            }
        }

        public static string L1786 {
            get {
                return ResourceManager.GetString("L1786", resourceCulture);
            }
        }

        public static string L1787 {
            get {
                return ResourceManager.GetString("L1787", resourceCulture);
            }
        }

        public static string L1788 {
            get {
                return ResourceManager.GetString("L1788", resourceCulture);
            }
        }

        public static string L1789 {
            get {
                return ResourceManager.GetString("L1789", resourceCulture);
            }
        }

        public static string L1790 {
            get {
                return ResourceManager.GetString("L1790", resourceCulture);
            }
        }

        public static string L1791 {
            get {
                return ResourceManager.GetString("L1791", resourceCulture);
            }
        }

        public static string L1792 {
            get {
                return ResourceManager.GetString("L1792", resourceCulture);
            }
        }

        public static string L1793 {
            get {
                return ResourceManager.GetString("L1793", resourceCulture);
            }
        }

        public static string L1794 {
            get {
                return ResourceManager.GetString("L1794", resourceCulture);
            }
        }

        public static string L1795 {
            get {
                return ResourceManager.GetString("L1795", resourceCulture);
            }
        }

        public static string L1796 {
            get {
                return ResourceManager.GetString("L1796", resourceCulture);
            }
        }

        public static string L1797 {
            get {
                return ResourceManager.GetString("L1797", resourceCulture);
            }
        }

        public static string L1798 {
            get {
                return ResourceManager.GetString("L1798", resourceCulture);
            }
        }

        public static string L1799 {
            get {
                return ResourceManager.GetString("L1799", resourceCulture);
            }
        }

        public static string L1800 {
            get {
                return ResourceManager.GetString("L1800", resourceCulture);
            }
        }

        public static string L1801 {
            get {
                return ResourceManager.GetString("L1801", resourceCulture);
            }
        }

        public static string L1802 {
            get {
                return ResourceManager.GetString("L1802", resourceCulture);
            }
        }

        public static string L1803 {
            get {
                return ResourceManager.GetString("L1803", resourceCulture);
            }
        }

        public static string L1804 {
            get {
                return ResourceManager.GetString("L1804", resourceCulture);
            }
        }

        public static string L1805 {
            get {
                return ResourceManager.GetString("L1805", resourceCulture);
            }
        }

        public static string L1806 {
            get {
                return ResourceManager.GetString("L1806", resourceCulture);
            }
        }

        public static string L1807 {
            get {
                return ResourceManager.GetString("L1807", resourceCulture);
            }
        }

        public static string L1808 {
            get {
                return ResourceManager.GetString("L1808", resourceCulture);
            }
        }

        public static string L1809 {
            get {
                return ResourceManager.GetString("L1809", resourceCulture);
            }
        }

        public static string L1810 {
            get {
                return ResourceManager.GetString("L1810", resourceCulture);
            }
        }

        public static string L1811 {
            get {
                return ResourceManager.GetString("L1811", resourceCulture);
            }
        }

        public static string L1812 {
            get {
                return ResourceManager.GetString("L1812", resourceCulture);
            }
        }

        public static string L1813 {
            get {
                return ResourceManager.GetString("L1813", resourceCulture);
            }
        }

        public static string L1814 {
            get {
                return ResourceManager.GetString("L1814", resourceCulture);
            }
        }

        public static string L1815 {
            get {
                return ResourceManager.GetString("L1815", resourceCulture);
            }
        }

        public static string L1816 {
            get {
                return ResourceManager.GetString("L1816", resourceCulture);
            }
        }

        public static string L1817 {
            get {
                return ResourceManager.GetString("L1817", resourceCulture);
            }
        }

        public static string L1818 {
            get {
                return ResourceManager.GetString("L1818", resourceCulture);
            }
        }

        public static string L1819 {
            get {
                return ResourceManager.GetString("L1819", resourceCulture);
            }
        }

        public static string L1820 {
            get {
                return ResourceManager.GetString("L1820", resourceCulture);
            }
        }

        public static string L1821 {
            get {
                return ResourceManager.GetString("L1821", resourceCulture);
            }
        }

        public static string L1822 {
            get {
                return ResourceManager.GetString("L1822", resourceCulture);
            }
        }

        public static string L1823 {
            get {
                return ResourceManager.GetString("L1823", resourceCulture);
            }
        }

        public static string L1824 {
            get {
                return ResourceManager.GetString("L1824", resourceCulture);
            }
        }

        public static string L1825 {
            get {
                return ResourceManager.GetString("L1825", resourceCulture);
            }
        }

        public static string L1826 {
            get {
                return ResourceManager.GetString("L1826", resourceCulture);
            }
        }

        public static string L1827 {
            get {
                return ResourceManager.GetString("L1827", resourceCulture);
            }
        }

        public static string L1828 {
            get {
                return ResourceManager.GetString("L1828", resourceCulture);
            }
        }

        public static string L1829 {
            get {
                return ResourceManager.GetString("L1829", resourceCulture);
            }
        }

        public static string L1830 {
            get {
                return ResourceManager.GetString("L1830", resourceCulture);
            }
        }

        public static string L1831 {
            get {
                return ResourceManager.GetString("L1831", resourceCulture);
            }
        }

        public static string L1832 {
            get {
                return ResourceManager.GetString("L1832", resourceCulture);
            }
        }

        public static string L1833 {
            get {
                return ResourceManager.GetString("L1833", resourceCulture);
            }
        }

        public static string L1834 {
            get {
                return ResourceManager.GetString("L1834", resourceCulture);
            }
        }

        public static string L1835 {
            get {
                return ResourceManager.GetString("L1835", resourceCulture);
            }
        }

        public static string L1836 {
            get {
                return ResourceManager.GetString("L1836", resourceCulture);
            }
        }

        public static string L1837 {
            get {
                return ResourceManager.GetString("L1837", resourceCulture);
            }
        }

        public static string L1838 {
            get {
                return ResourceManager.GetString("L1838", resourceCulture);
            }
        }

        public static string L1839 {
            get {
                return ResourceManager.GetString("L1839", resourceCulture);
            }
        }

        public static string L1840 {
            get {
                return ResourceManager.GetString("L1840", resourceCulture);
            }
        }

        public static string L1841 {
            get {
                return ResourceManager.GetString("L1841", resourceCulture);
            }
        }

        public static string L1842 {
            get {
                return ResourceManager.GetString("L1842", resourceCulture);
            }
        }

        public static string L1843 {
            get {
                return ResourceManager.GetString("L1843", resourceCulture);
            }
        }

        public static string L1844 {
            get {
                return ResourceManager.GetString("L1844", resourceCulture);
            }
        }

        public static string L1845 {
            get {
                return ResourceManager.GetString("L1845", resourceCulture);
            }
        }

        public static string L1846 {
            get {
                return ResourceManager.GetString("L1846", resourceCulture);
            }
        }

        public static string L1847 {
            get {
                return ResourceManager.GetString("L1847", resourceCulture);
            }
        }

        public static string L1848 {
            get {
                return ResourceManager.GetString("L1848", resourceCulture);
            }
        }

        public static string L1849 {
            get {
                return ResourceManager.GetString("L1849", resourceCulture);
            }
        }

        public static string L1850 {
            get {
                return ResourceManager.GetString("L1850", resourceCulture);
            }
        }

        public static string L1851 {
            get {
                return ResourceManager.GetString("L1851", resourceCulture);
            }
        }

        public static string L1852 {
            get {
                return ResourceManager.GetString("L1852", resourceCulture);
            }
        }

        public static string L1853 {
            get {
                return ResourceManager.GetString("L1853", resourceCulture);
            }
        }

        public static string L1854 {
            get {
                return ResourceManager.GetString("L1854", resourceCulture);
            }
        }

        public static string L1855 {
            get {
                return ResourceManager.GetString("L1855", resourceCulture);
            }
        }

        public static string L1856 {
            get {
                return ResourceManager.GetString("L1856", resourceCulture);
            }
        }

        public static string L1857 {
            get {
                return ResourceManager.GetString("L1857", resourceCulture);
            }
        }

        public static string L1858 {
            get {
                return ResourceManager.GetString("L1858", resourceCulture);
            }
        }

        public static string L1859 {
            get {
                return ResourceManager.GetString("L1859", resourceCulture);
            }
        }

        public static string L1860 {
            get {
                return ResourceManager.GetString("L1860", resourceCulture);
            }
        }

        public static string L1861 {
            get {
                return ResourceManager.GetString("L1861", resourceCulture);
            }
        }

        public static string L1862 {
            get {
                return ResourceManager.GetString("L1862", resourceCulture);
            }
        }

        public static string L1863 {
            get {
                return ResourceManager.GetString("L1863", resourceCulture);
            }
        }

        public static string L1864 {
            get {
                return ResourceManager.GetString("L1864", resourceCulture);
            }
        }

        public static string L1865 {
            get {
                return ResourceManager.GetString("L1865", resourceCulture);
            }
        }

        public static string L1866 {
            get {
                return ResourceManager.GetString("L1866", resourceCulture);
            }
        }

        public static string L1867 {
            get {
                return ResourceManager.GetString("L1867", resourceCulture);
            }
        }

        public static string L1868 {
            get {
                return ResourceManager.GetString("L1868", resourceCulture);
            }
        }

        public static string L1869 {
            get {
                return ResourceManager.GetString("L1869", resourceCulture);
            }
        }

        public static string L1870 {
            get {
                return ResourceManager.GetString("L1870", resourceCulture);
            }
        }

        public static string L1871 {
            get {
                return ResourceManager.GetString("L1871", resourceCulture);
            }
        }

        public static string L1872 {
            get {
                return ResourceManager.GetString("L1872", resourceCulture);
            }
        }

        public static string L1873 {
            get {
                return ResourceManager.GetString("L1873", resourceCulture);
            }
        }

        public static string L1874 {
            get {
                return ResourceManager.GetString("L1874", resourceCulture);
            }
        }

        public static string L1875 {
            get {
                return ResourceManager.GetString("L1875", resourceCulture);
            }
        }

        public static string L1876 {
            get {
                return ResourceManager.GetString("L1876", resourceCulture);
            }
        }

        public static string L1877 {
            get {
                return ResourceManager.GetString("L1877", resourceCulture);
            }
        }

        public static string L1878 {
            get {
                return ResourceManager.GetString("L1878", resourceCulture);
            }
        }

        public static string L1879 {
            get {
                return ResourceManager.GetString("L1879", resourceCulture);
            }
        }

        public static string L1880 {
            get {
                return ResourceManager.GetString("L1880", resourceCulture);
            }
        }

        public static string L1881 {
            get {
                return ResourceManager.GetString("L1881", resourceCulture);
            }
        }

        public static string L1882 {
            get {
                return ResourceManager.GetString("L1882", resourceCulture);
            }
        }

        public static string L1883 {
            get {
                return ResourceManager.GetString("L1883", resourceCulture);
            }
        }

        public static string L1884 {
            get {
                return ResourceManager.GetString("L1884", resourceCulture);
            }
        }

        public static string L1885 {
            get {
                return ResourceManager.GetString("L1885", resourceCulture);
            }
        }

        public static string L1886 {
            get {
                return ResourceManager.GetString("L1886", resourceCulture);
            }
        }

        public static string L1887 {
            get {
                return ResourceManager.GetString("L1887", resourceCulture);
            }
        }

        public static string L1888 {
            get {
                return ResourceManager.GetString("L1888", resourceCulture);
            }
        }

        public static string L1889 {
            get {
                return ResourceManager.GetString("L1889", resourceCulture);
            }
        }

        public static string L1890 {
            get {
                return ResourceManager.GetString("L1890", resourceCulture);
            }
        }

        public static string L1891 {
            get {
                return ResourceManager.GetString("L1891", resourceCulture);
            }
        }

        public static string L1892 {
            get {
                return ResourceManager.GetString("L1892", resourceCulture);
            }
        }

        public static string L1893 {
            get {
                return ResourceManager.GetString("L1893", resourceCulture);
            }
        }

        public static string L1894 {
            get {
                return ResourceManager.GetString("L1894", resourceCulture);
            }
        }

        public static string L1895 {
            get {
                return ResourceManager.GetString("L1895", resourceCulture);
            }
        }

        public static string L1896 {
            get {
                return ResourceManager.GetString("L1896", resourceCulture);
            }
        }

        public static string L1897 {
            get {
                return ResourceManager.GetString("L1897", resourceCulture);
            }
        }

        public static string L1898 {
            get {
                return ResourceManager.GetString("L1898", resourceCulture);
            }
        }

        public static string L1899 {
            get {
                return ResourceManager.GetString("L1899", resourceCulture);
            }
        }

        public static string L1900 {
            get {
                return ResourceManager.GetString("L1900", resourceCulture);
            }
        }

        public static string L1901 {
            get {
                return ResourceManager.GetString("L1901", resourceCulture);
            }
        }

        public static string L1902 {
            get {
                return ResourceManager.GetString("L1902", resourceCulture);
            }
        }

        public static string L1903 {
            get {
                return ResourceManager.GetString("L1903", resourceCulture);
            }
        }

        public static string L1904 {
            get {
                return ResourceManager.GetString("L1904", resourceCulture);
            }
        }

        public static string L1905 {
            get {
                return ResourceManager.GetString("L1905", resourceCulture);
            }
        }

        public static string L1906 {
            get {
                return ResourceManager.GetString("L1906", resourceCulture);
            }
        }

        public static string L1907 {
            get {
                return ResourceManager.GetString("L1907", resourceCulture);
            }
        }

        public static string L1908 {
            get {
                return ResourceManager.GetString("L1908", resourceCulture);
            }
        }

        public static string L1909 {
            get {
                return ResourceManager.GetString("L1909", resourceCulture);
            }
        }

        public static string L1910 {
            get {
                return ResourceManager.GetString("L1910", resourceCulture);
            }
        }

        public static string L1911 {
            get {
                return ResourceManager.GetString("L1911", resourceCulture);
            }
        }

        public static string L1912 {
            get {
                return ResourceManager.GetString("L1912", resourceCulture);
            }
        }

        public static string L1913 {
            get {
                return ResourceManager.GetString("L1913", resourceCulture);
            }
        }

        public static string L1914 {
            get {
                return ResourceManager.GetString("L1914", resourceCulture);
            }
        }

        public static string L1915 {
            get {
                return ResourceManager.GetString("L1915", resourceCulture);
            }
        }

        public static string L1916 {
            get {
                return ResourceManager.GetString("L1916", resourceCulture);
            }
        }

        public static string L1917 {
            get {
                return ResourceManager.GetString("L1917", resourceCulture);
            }
        }

        public static string L1918 {
            get {
                return ResourceManager.GetString("L1918", resourceCulture);
            }
        }

        public static string L1919 {
            get {
                return ResourceManager.GetString("L1919", resourceCulture);
            }
        }

        public static string L1920 {
            get {
                return ResourceManager.GetString("L1920", resourceCulture);
            }
        }

        public static string L1921 {
            get {
                return ResourceManager.GetString("L1921", resourceCulture);
            }
        }

        public static string L1922 {
            get {
                return ResourceManager.GetString("L1922", resourceCulture);
            }
        }

        public static string L1923 {
            get {
                return ResourceManager.GetString("L1923", resourceCulture);
            }
        }

        public static string L1924 {
            get {
                return ResourceManager.GetString("L1924", resourceCulture);
            }
        }
    }
}
