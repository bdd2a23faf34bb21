using System;
using Win.Common;

namespace NorviLio
{
    /// <summary>
    /// Exceção customizada da aplicação, devem ser usadas para situações onde a mensagem de erro pode ser apresentada ao usuário.
    /// </summary>
    public class CustomException : Exception
    {
        /// <summary>
        /// Inicializa uma nova instância de <see cref="CustomException" />
        /// com uma mensagem de erro específica
        /// </summary>
        /// <param name="message">A mensagem que declara a exceção.</param>
        public CustomException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Inicializa uma nova instância de <see cref="CustomException"/>
        /// com uma mensagem de erro específica e a referência da exceção interna que é a causa desta exceção.
        /// </summary>
        /// <param name="message">A mensagem que declara a exceção.</param>
        /// <param name="innerException">A exceção que é a causa da exceção atual, ou uma referência nula se não a referência da exceção interna não é especificada.</param>
        public CustomException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Exceção customizada para erros ocorridos no processamento de dados
    /// </summary>
    public class ProcessDataException : CustomException
    {
        /// <summary>
        /// Inicializa uma nova instância de <see cref="ProcessDataException" />
        /// com uma mensagem de erro específica
        /// </summary>
        /// <param name="message">A mensagem que declara a exceção.</param>
        public ProcessDataException(string message) : base(message)
        {

        }

        /// <summary>
        /// Inicializa uma nova instância de <see cref="ProcessDataException"/>
        /// com uma mensagem de erro específica e a referência da exceção interna que é a causa desta exceção.
        /// </summary>
        /// <param name="message">A mensagem que declara a exceção.</param>
        /// <param name="innerException">A exceção que é a causa da exceção atual, ou uma referência nula se não a referência da exceção interna não é especificada.</param>
        public ProcessDataException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
