// Stand-in for the support-desk client library (ZendeskApi_v2): the in-process store shared by all clients.
using System;
using System.Collections.Generic;
using ZendeskApi_v2.Models.Shared;
using ZendeskApi_v2.Models.Tickets;
using ZendeskApi_v2.Models.Users;

namespace ZendeskApi_v2.Requests
{
    /// <summary>
    /// Users, uploads and tickets held for the life of the process. Every member takes the lock,
    /// and only copies go in or out, so callers never share an object with the store.
    /// </summary>
    internal static class SupportDeskStore
    {
        private static readonly object Sync = new object();
        private static readonly List<User> StoredUsers = new List<User>();
        private static readonly Dictionary<string, Upload> StoredUploads = new Dictionary<string, Upload>(StringComparer.Ordinal);
        private static readonly Dictionary<long, byte[]> StoredFileData = new Dictionary<long, byte[]>();
        private static readonly List<Ticket> StoredTickets = new List<Ticket>();
        private static long lastUserId;
        private static long lastAttachmentId;
        private static long lastTicketId;

        /// <summary>
        /// Copies of the users whose e-mail matches, ignoring case, in creation order.
        /// </summary>
        internal static List<User> FindUsersByEmail(string email)
        {
            var found = new List<User>();
            if (email == null)
            {
                return found;
            }

            lock (Sync)
            {
                foreach (User stored in StoredUsers)
                {
                    if (string.Equals(stored.Email, email, StringComparison.OrdinalIgnoreCase))
                    {
                        found.Add(stored.Copy());
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Stores a copy of the user under a new id and returns another copy.
        /// </summary>
        internal static User AddUser(User user)
        {
            User stored = user.Copy();
            lock (Sync)
            {
                stored.Id = ++lastUserId;
                StoredUsers.Add(stored);
                return stored.Copy();
            }
        }

        /// <summary>
        /// Replaces the stored user with the same id by a copy; null when no such user is held.
        /// </summary>
        internal static User ReplaceUser(User user)
        {
            if (!user.Id.HasValue)
            {
                return null;
            }

            User replacement = user.Copy();
            lock (Sync)
            {
                int index = StoredUsers.FindIndex(stored => stored.Id == replacement.Id);
                if (index < 0)
                {
                    return null;
                }

                StoredUsers[index] = replacement;
                return replacement.Copy();
            }
        }

        /// <summary>
        /// Stores the file under a new token and returns the upload holding it.
        /// </summary>
        internal static Upload AddUpload(ZenFile file)
        {
            byte[] data = file.FileData == null ? new byte[0] : (byte[])file.FileData.Clone();
            var attachment = new Attachment
            {
                FileName = file.FileName,
                ContentType = file.ContentType,
                Size = data.LongLength,
            };
            var upload = new Upload
            {
                Token = Guid.NewGuid().ToString("N"),
                Attachments = new List<Attachment> { attachment },
            };

            lock (Sync)
            {
                attachment.Id = ++lastAttachmentId;
                StoredFileData.Add(attachment.Id.Value, data);
                StoredUploads.Add(upload.Token, upload);
                return CopyUpload(upload);
            }
        }

        /// <summary>
        /// Stores a copy of the ticket under a new id and returns another copy.
        /// </summary>
        internal static Ticket AddTicket(Ticket ticket)
        {
            Ticket stored = ticket.Copy();
            lock (Sync)
            {
                stored.Id = ++lastTicketId;
                StoredTickets.Add(stored);
                return stored.Copy();
            }
        }

        private static Upload CopyUpload(Upload upload)
        {
            var attachments = new List<Attachment>();
            foreach (Attachment attachment in upload.Attachments)
            {
                attachments.Add(new Attachment
                {
                    Id = attachment.Id,
                    FileName = attachment.FileName,
                    ContentType = attachment.ContentType,
                    Size = attachment.Size,
                });
            }

            return new Upload { Token = upload.Token, Attachments = attachments };
        }
    }
}
