namespace Module.Common.Interfaces
{
    using Module.Common.Enum;

    /// <summary>
    /// Read-only view of a guestbook entry used to pass visitor data between modules.
    /// </summary>
    public interface IGuestBookItem
    {
        /// <summary>
        /// Id do cadastro
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Nome do participante
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Documento do participante
        /// </summary>
        string Document { get; }

        /// <summary>
        /// Free-text gender; no fixed set of values is enforced here.
        /// </summary>
        string Gender { get; }

        /// <summary>
        /// Tipo do participante (Tipo de Livro)
        /// </summary>
        EnumCondoGuestbookType GuestbookType { get; }
        /// <summary>
        /// Placa do veículo
        /// </summary>
        string LicensePlate { get; }
        /// <summary>
        /// Tipo do veículo (Carro ou Moto)
        /// </summary>
        string VehicleType { get; }
        /// <summary>
        /// Telefone do participante
        /// </summary>
        string Phone { get; }
        /// <summary>
        /// Hash code da pessoa no sistema
        /// </summary>
        string Tag { get; }
        /// <summary>
        /// Id do usuário que está sendo visitado
        /// </summary>
        string VisitedUserId { get; }
        /// <summary>
        /// Id da unidade que está sendo visitado
        /// </summary>
        string CondoUnitId { get; }
        /// <summary>
        /// Id do bloco que está sendo visitado
        /// </summary>
        string CondoBlockId { get; }
        /// <summary>
        /// Id do condominio
        /// </summary>
        string CondoId { get; }
        /// <summary>
        /// Url da imagem do participante
        /// </summary>
        string ImageUrl { get; }

        /// <summary>
        /// Id do recurso utilizado, quando aplicável
        /// </summary>
        string CondoResourceId { get; }
        /// <summary>
        /// Dados do controle de acesso, quando aplicável
        /// </summary>
        UnitGuestItem CondoAccessControl { get; }

        /// <summary>
        /// Empresa
        /// </summary>
        string Company { get; }

        /// <summary>
        /// Descrição do cadastro
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Id do usuário que fez este registro
        /// </summary>
        string GuestbookUserId { get; }

        /// <summary>
        /// Tipo do usuário
        /// </summary>
        CondoUserType UserTypeId { get; }

        /// <summary>
        /// Raw image bytes, kept alongside ImageUrl.
        /// </summary>
        byte[] Picture { get; }

        /// <summary>
        /// When true, an observation must be recorded for the guest.
        /// </summary>
        bool GuestObservationRequired { get; }
    }
}
