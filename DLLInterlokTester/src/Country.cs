/*
 * Holds a country's name in two forms, a local name and an English name, each readable and
 * replaceable later through its own property.
 */
namespace DLLInterlokTester {
    public class Country {

        string name;
        string en_name;

        public Country(string name, string en_name) {
            this.en_name = en_name;
            this.name = name;
        }

        public string CountryName {
            get { return name; }
            set { name = value; }
        }

        public string CountryNameEn {
            get { return en_name; }
            set { en_name = value; }
        }
    }
}
