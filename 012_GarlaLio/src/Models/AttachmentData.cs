/*
 * Holds an attachment's id together with its raw bytes in memory.
 */
using System;

namespace GarlaLio.Models
{
    public class AttachmentData
    {
        public AttachmentData()
        {
        }

        public Guid AttachmentId { get; set; }

        public byte[] Data { get; set; }
    }
}
