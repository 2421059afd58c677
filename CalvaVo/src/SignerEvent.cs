/*
 * Holds one signer event as a plain mutable record, with each field exposed through an internal
 * property that does no checks.
 */
using System.Diagnostics.CodeAnalysis;

namespace CalvaVo
{
    internal class SignerEvent
    {
        int eventId;
        string correlationId;
        string issuerName;
        byte[] issuerTbsHash;
        string publisherName;
        string timestamp;
        string deviceId;
        internal int EventId { get => eventId; set => eventId = value; }
        internal string CorrelationId { get => correlationId; set => correlationId = value; }
        internal string IssuerName { get => issuerName; set => issuerName = value; }
        /// <summary>
        /// The getter returns the stored array itself, so edits made through that reference change
        /// the event's hash.
        /// </summary>
        internal byte[] IssuerTBSHash { get => issuerTbsHash; set => issuerTbsHash = value; }
        internal string PublisherName { get => publisherName; set => publisherName = value; }
        internal string Timestamp { get => timestamp; set => timestamp = value; }
        internal string DeviceId { get => deviceId; set => deviceId = value; }
        internal SignerEvent()
        {
            // PublisherName starts as an empty string, while the other string fields and the hash
            // stay null until set.
            this.PublisherName = string.Empty;
        }
    }
}
