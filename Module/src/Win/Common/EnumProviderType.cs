/*
 * Builds id and name pair lists for choosing a provider or log type.
 */
using System.Collections.Generic;

namespace Win.Common
{
    public class ProviderType
    {
       
        public int Id{get;set;}
        public string Name { get; set; }

        public static List<ProviderType> Get()
        { 
            List<ProviderType> list = new List<ProviderType>();
            // Adds one entry per ConnectionProviderType value, skipping names containing "None".
            // Id is the integer value and "Provider" is stripped from the name, so XProvider
            // becomes X.
            foreach (var item in System.Enum.GetValues(typeof(ConnectionProviderType)))
            {
                if(!item.ToString().Contains("None"))
                    list.Add(new ProviderType() {Id = (int)item, Name = item.ToString().Replace("Provider", "") });
            }
            return list;
        }
    }

    public class LogType
    {

        public int Id { get; set; }
        public string Name { get; set; }

        public static List<LogType> Get()
        {
            // Fixed list in which Ids 0, 1 and 2 go with the informative, warning and error names,
            // in that order.
            return new List<LogType>() {
                new LogType(){Name=  "Informativo", Id = 0},
                new LogType(){Name=  "Alerta/Cuidado", Id = 1},
                new LogType(){Name=  "Erro", Id = 2},
            };
        }
    }
}
