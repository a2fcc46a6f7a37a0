/*
 * Maps one row of dbo.LastOpenedJahresabschlusses, recording for a user identity and Mandant name
 * when a Jahresabschluss was last accessed and, optionally, its Stichtag and JahresabschlussId.
 * Each setter goes through SetProperty with its backing field, and Id is the primary key.
 */
using System;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo", Name = "LastOpenedJahresabschlusses")]
    public class LastOpenedJahresabschluss : Entity
    {
        private DateTime _lastAccess;
        private string _userIdentity;
        private string _mandantName;
        private DateTime? _stichtag;
        private Guid? _jahresabschlussId;

        [NotNull]
        [PrimaryKey]
        public override Guid Id { get => _id; set => SetProperty(ref _id, value); }


        [NotNull]
        [Column]
        public DateTime LastAccess { get=>_lastAccess; set => SetProperty(ref _lastAccess, value);}



        [Column]
        [NotNull]
        public string UserIdentity { get=>_userIdentity; set => SetProperty(ref _userIdentity, value);}



        [NotNull]
        [Column]
        public string MandantName { get=>_mandantName; set => SetProperty(ref _mandantName, value);}



        /// <summary>
        /// Stichtag and JahresabschlussId are the only nullable columns here, so a row can record
        /// an access without naming a specific Jahresabschluss.
        /// </summary>
        [Column]
        [Nullable]
        public DateTime? Stichtag { get=>_stichtag; set => SetProperty(ref _stichtag, value);}


        [Column]
        [Nullable]
        public Guid? JahresabschlussId { get=>_jahresabschlussId; set => SetProperty(ref _jahresabschlussId, value);}
    }
}
