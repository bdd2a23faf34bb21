using Module.Common.Interfaces;
using System;

namespace Module.Common
{
    /// <summary>
    /// Role identifiers stored as database strings. Every static accessor builds a fresh instance,
    /// so two roles never share a reference; compare them through Value, not with ==, because the
    /// class does not override equality.
    /// </summary>
    [Serializable]
    public class CondoUserType : IEnumConverter
    {
        /// <summary>
        /// Construtor default
        /// </summary>
        public CondoUserType()
        {
        }

        /// <summary>
        /// Construtor para tipo do domínio
        /// </summary>
        /// <param name="value">valor do campo no banco de dados <paramref name="value"/></param>
        public CondoUserType(string value)
        {
            // The text is kept exactly as given. Some identifiers are upper case and others lower
            // case, so an ordinal string comparison against database values depends on the casing
            // returned.
            Value = value;
        }

        /// <summary>
        /// Valor do campo no banco de dados <see cref="Value"/>
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// Administradora <see cref="Administradora"/>
        /// </summary>
        public static CondoUserType Administradora => new CondoUserType("A3D31072-8DCB-47AC-BFDF-96C6581F082A");

        /// <summary>
        /// Conselheiro Consultivo <see cref="ConselheiroConsultivo"/>
        /// </summary>
        public static CondoUserType ConselheiroConsultivo => new CondoUserType("8a43dabf-f9d1-11e6-acff-6c0b8496fd45");

        /// <summary>
        /// Conselheiro Fiscal <see cref="ConselheiroFiscal"/>
        /// </summary>
        public static CondoUserType ConselheiroFiscal => new CondoUserType("440a7ec9-e9f7-11e5-a270-d43d7ec42c8e");

        /// <summary>
        /// Conselheiro Fiscal Suplente <see cref="ConselheiroFiscalSuplente"/>
        /// </summary>
        public static CondoUserType ConselheiroFiscalSuplente => new CondoUserType("8119653d-ee5a-11e6-9e44-6c0b8496fd45");

        /// <summary>
        /// Dependente <see cref="Dependente"/>
        /// </summary>
        public static CondoUserType Dependente => new CondoUserType("ba74df47-0cb8-11e7-aa9f-00155d026a11");

        /// <summary>
        /// Funcionário <see cref="Funcionario"/>
        /// </summary>
        public static CondoUserType Funcionario => new CondoUserType("cafca169-b8cd-4d7e-96be-f9a28e5c134f");

        /// <summary>
        /// Funcionário de Unidade <see cref="FuncionarioUnidade"/>
        /// </summary>
        public static CondoUserType FuncionarioUnidade => new CondoUserType("bfdad743-0cb8-11e7-aa9f-00155d026a11");

        /// <summary>
        /// Gerente de Condomínio <see cref="GerenteCondominio"/>
        /// </summary>
        public static CondoUserType GerenteCondominio => new CondoUserType("4008e147-e9f7-11e5-a270-d43d7ec42c8e");

        /// <summary>
        /// Pessoa Autorizada <see cref="PessoaAutorizada"/>
        /// </summary>
        public static CondoUserType PessoaAutorizada => new CondoUserType("c5aaeac7-7495-11e7-a25d-6c0b8496fd45");

        /// <summary>
        /// Prestador de Serviço <see cref="PrestadorServico"/>
        /// </summary>
        public static CondoUserType PrestadorServico => new CondoUserType("15305126-4834-11e9-9b83-bf5360eb7794");

        /// <summary>
        /// Imobiliária <see cref="Imobiliaria"/>
        /// </summary>
        public static CondoUserType Imobiliaria => new CondoUserType("03B1FA11-9721-4BD2-A357-06ABCE8EE2C3");

        /// <summary>
        /// Inquilino <see cref="Inquilino"/>
        /// </summary>
        public static CondoUserType Inquilino => new CondoUserType("7652B2A1-4738-42BE-AA15-69AE821C3240");

        /// <summary>
        /// Inquilino Temporada <see cref="InquilinoTemporada"/>
        /// </summary>
        public static CondoUserType InquilinoTemporada => new CondoUserType("8428008e-ee5a-11e6-9e44-6c0b8496fd45");

        /// <summary>
        /// Condômino <see cref="Condomino"/>
        /// </summary>
        public static CondoUserType Condomino => new CondoUserType("59b0d8ce-f55c-11e7-8617-154c3e51dd63");

        /// <summary>
        /// Associado <see cref="Associado"/>
        /// </summary>
        public static CondoUserType Associado => new CondoUserType("c407473c-7e5c-11e9-9e40-e9f1fd1fa1cc");

        /// <summary>
        /// Porteiro <see cref="Porteiro"/>
        /// </summary>
        public static CondoUserType Porteiro => new CondoUserType("8a1267a7-edfe-11e6-9e44-6c0b8496fd45");

        /// <summary>
        /// Proprietário <see cref="Proprietario"/>
        /// </summary>
        public static CondoUserType Proprietario => new CondoUserType("b51fc4a0-7375-11e8-9378-061c7c1a0df1");

        /// <summary>
        /// Proprietário Condômino <see cref="ProprietarioCondomino"/>
        /// </summary>
        public static CondoUserType ProprietarioCondomino => new CondoUserType("a7a7dc84-56ee-4541-b963-6bc9386dd7f7");

        /// <summary>
        /// Proprietário Não Condômino <see cref="ProprietarioNaoCondomino"/>
        /// </summary>
        public static CondoUserType ProprietarioNaoCondomino => new CondoUserType("1AEB75B0-D865-4216-9B3F-A0D11D6609AD");

        /// <summary>
        /// Proprietário Veranista <see cref="ProprietarioVeranista"/>
        /// </summary>
        public static CondoUserType ProprietarioVeranista => new CondoUserType("7d3dc65a-ee5a-11e6-9e44-6c0b8496fd45");

        /// <summary>
        /// Síndico <see cref="Sindico"/>
        /// </summary>
        public static CondoUserType Sindico => new CondoUserType("a058a66f-0e03-468d-9124-8d521ef39d21");

        /// <summary>
        /// Síndico Edifício <see cref="SindicoEdificio"/>
        /// </summary>
        public static CondoUserType SindicoEdificio => new CondoUserType("c0ffe320-5a07-11e8-a6ce-4dcb1404d626");

        /// <summary>
        /// Síndico Profissional <see cref="SindicoProfissional"/>
        /// </summary>
        public static CondoUserType SindicoProfissional => new CondoUserType("EDC1277F-7983-49E4-812A-F71DB5A9335C");

        /// <summary>
        /// Subsíndico <see cref="Subsindico"/>
        /// </summary>
        public static CondoUserType Subsindico => new CondoUserType("43ed1e5a-7fec-4317-a010-aadbd00c99f3");

        /// <summary>
        /// Subsíndico Edifício <see cref="SubsindicoEdificio"/>
        /// </summary>
        public static CondoUserType SubsindicoEdificio => new CondoUserType("fbedc1c3-5a08-11e8-a6ce-4dcb1404d626");

        /// <summary>
        /// Zelador <see cref="Zelador"/>
        /// </summary>
        public static CondoUserType Zelador => new CondoUserType("fa056046-4fac-11e7-8faf-6c0b8496fd45");

        /// <summary>
        /// Obtém o valor a partir do valor de retorno do banco de dados <see cref="To(object)"/>
        /// </summary>
        /// <param name="value">valor do retorno do banco de dados <paramref name="value"/></param>
        /// <returns>valor convertido</returns>
        public object To(object value)
            => value == null ? null : new CondoUserType(value.ToString());
    }
}
