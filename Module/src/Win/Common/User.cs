using Module.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Win.Common
{
    /// <summary>
    /// Informações de um Usuraio.
    /// </summary>
    [Serializable]
    public class User
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Primeiro e ultimo nome separados por um espaço.
        /// </summary>
        public string FullName { get; set; }
        
        #region Usado pelo cadastro da nova UI
        public string AboutMe { get; set; }
        public string Phone { get; set; }
        public string Phone2 { get; set; }
        public string Phone3 { get; set; }
        public string Mail { get; set; }
        public string Password { get; set; }

        public string Gender { get; set; }
        /// <summary>
        /// DateTime.MinValue here means no birthday was given; Age relies on that.
        /// </summary>
        public DateTime Birthday { get; set; }
        /// <summary>
        /// Valida apenas se esta nulo ou não.
        /// O dado real esta no campo PictureUrl
        /// </summary>
        public byte[] Picture { get; set; }
        /// <summary>
        /// Abreviação da posição.
        /// </summary>
        public Dictionary<string, int> Roles { get; set; }
        public string UserCompl { get; set; }



        #endregion

        /// <summary>
        /// Kept apart from Birthday and never derived from it in this class, so both must be set to
        /// stay consistent.
        /// </summary>
        public int BirthdayDay { get; set; }
        public int BirthdayMonth { get; set; }
        public int BirthdayYear { get; set; }

        public string UserType { get; set; }

        public string UserTypeName { get; set; }

        public string UserTypeColor { get; set; }


        public string MRS_ID { get; set; }
        public string USR_BIOIDREF { get; set; }
        public string USR_PROFESSION { get; set; }
        public string USR_COMPANY { get; set; }
        public string USR_EDUCATION { get; set; }
        public string USR_SCHOOL { get; set; }
        public string USR_EDUCATIONYEAR { get; set; }
        public string USR_GOOGLEPLUSURL { get; set; }
        public string USR_FACEBOOKURL { get; set; }
        public string USR_TWITTERURL { get; set; }
        public string USR_LINKEDINURL { get; set; }
        public string USR_WEBSITEURL { get; set; }



        public string PictureUrl { get; set; }
        public string MRS_NAME { get; set; }
        public string CPFCNPJ { get; set; }
        public string USR_RG { get; set; }
        public string ROL_ID { get; set; }

        /// <summary>
        /// Returns 0 when Birthday was never set, instead of an age computed from
        /// DateTime.MinValue.
        /// </summary>
        public int Age
        {
            get
            {
                int age = 0;
                if (this.Birthday != DateTime.MinValue)
                    age = Utils.GetAge(this.Birthday);
                return age;
            }
        }

        /// <summary>
        /// Data de cadastro do usuario.
        /// </summary>
        public DateTime DateReg { get; set; }
        /// <summary>
        /// Data do ultimo acesso.
        /// </summary>
        public DateTime LastAccess { get; set; }

        /// <summary>
        /// Lista dos condomínios que o usuario pertence.
        /// </summary>
        public List<CondoUnitMember> CondoUnits { get; set; }
        public UnitGuestItem UnitGuestItem { get; set; }
        /// <summary>
        /// Sinaliza que o usuario esta ativo mas não possui senha cadastrada pois
        /// foi cadastrado via robo.
        /// </summary>
        public bool EasyNewUser { get; set; }

        /// <summary>
        /// Email Valido/Invalido
        /// </summary>
        public bool MailValid { get; set; }

        /// <summary>
        /// Link para a pagina inicial do profile do usuario na DALNOVEL.
        /// </summary>
        public string USRLNK { get; set; }



        /// <summary>
        /// Collections and the guest item start non-null so readers can use them without null
        /// checks.
        /// </summary>
        public User()
        {
            Roles = new Dictionary<string, int>();
            CondoUnits = new List<CondoUnitMember>();
            UnitGuestItem = new UnitGuestItem();
        }
    }

    [Serializable]
    public class MaritalStatusItem
    {
        public string MRS_ID { get; set; }
        public string MRS_NAME { get; set; }
    }



    [Serializable]
    public class UserCondoPermission
    {

        public bool IsCondoAdmin { get; set; }
        public string RolName { get; set; }
        public string CondoUserType { get; set; }
        public string CondoName { get; set; }
    }
}
