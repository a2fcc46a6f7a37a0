/*
 * Immutable parameter bundle for an attachment transfer: new and source document ids, the
 * DbTransferInfo, an optional new attachment id and two optional strings. Every value is fixed in
 * the constructor and exposed through getters only, so one instance can be passed around without
 * being changed.
 */
using System;
using GarlaLio.DataTransfer;

namespace GarlaLio.Models.Attachments
{
	public class AttachmentTransferInfo
	{
		private readonly Guid newDocumentId;

		private readonly DbTransferInfo transferInfo;

		private readonly Guid sourceDocumentId;

		private readonly Guid? newAttachmentId;

		private readonly string additionalSource;

		private readonly string additionalWhere;

		/// <summary>
		/// Only the first three arguments are required. The rest default to null, so readers of
		/// NewAttachmentId, AdditionalSource and AdditionalWhere must handle null.
		/// </summary>
		public AttachmentTransferInfo(Guid newDocumentId, DbTransferInfo dbTransferInfo, Guid sourceDocumentId, Guid? newAttachmentId = default(Guid?), string additionalSource = null, string additionalWhere = null)
		{
			this.newDocumentId = newDocumentId;
			transferInfo = dbTransferInfo;
			this.sourceDocumentId = sourceDocumentId;
			this.newAttachmentId = newAttachmentId;
			this.additionalSource = additionalSource;
			this.additionalWhere = additionalWhere;
		}

		public Guid NewDocumentId
		{
			get
			{
				return newDocumentId;
			}
		}

		public DbTransferInfo TransferInfo
		{
			get
			{
				return transferInfo;
			}
		}

		public Guid SourceDocumentId
		{
			get
			{
				return sourceDocumentId;
			}
		}

		public Guid? NewAttachmentId
		{
			get
			{
				return newAttachmentId;
			}
		}

		public string AdditionalSource
		{
			get
			{
				return additionalSource;
			}
		}

		public string AdditionalWhere
		{
			get
			{
				return additionalWhere;
			}
		}
	}
}
