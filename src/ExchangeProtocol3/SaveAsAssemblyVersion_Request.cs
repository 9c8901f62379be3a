namespace ExchangeProtocol3
{
    /// <summary>
    /// Request to save a new version of an assembly. Paths in the examples use forward slashes and
    /// full file names, including the extension.
    /// </summary>
    public class SaveAsAssemblyVersion_Request
    {
        /// Например, "Рама:4", находим и назначаем на него активный проект
        public string ComponentOccurrenceName { get; set; }

        /// Например, "D:/Заказы2023/00000. Начинки/Проект сварочных стендов/00 Стандарт/Рама.iam"
        public string ComponentOccurrenceFullFileName { get; set; }

        // Например, D:/Заказы2023/00000. Начинки/Проект сварочных стендов/2023_11_08___10_15_51@@20231108@@@@1016@00___Сварочный стенд двухсторонний повышенной грузоподъемности/00 Стандарт/Сварочный стенд двухсторонний.ipj
        public string ActiveDesignProjectFullFileName { get; set; }

        // Например, D:/Заказы2023/00000. Начинки/Проект сварочных стендов/2023_11_08___10_15_51@@20231108@@@@1016@00___Сварочный стенд двухсторонний повышенной грузоподъемности/00 Стандарт/Сварочный стенд двухсторонний.iam
        public string ActiveDocumentFullFileName { get; set; }
    }


}
