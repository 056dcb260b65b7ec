/*
 * Sends user feedback to a Zendesk help desk as a new problem ticket through the ZendeskApi_v2
 * client. SendFeedback drives the whole sequence: it finds the requester by email or creates one,
 * and brings their display name in line with the typed name. It then uploads an optional
 * attachment and creates the ticket, with that user as both submitter and requester. CreateUser
 * and UpdateUser are its helpers and take the client it built. Failures inside its try come back
 * as a ZendeskError value instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BIUCore.Models;
using BackItUp.NLogger;
using Utilities.Common;
using ZendeskApi_v2;
using ZendeskApi_v2.Models.Tickets;
using ZendeskApi_v2.Models.Users;

namespace BackItUp.Infrastructure.Helper
{
    public class ZendeskHelper
    {
        #region ZendeskError

        /// <summary>
        /// Result of SendFeedback: Type says which step failed. Message holds the enum name for
        /// known failures or the exception text for UnknowException.
        /// </summary>
        public class ZendeskError
        {
            public ZendeskErrorType Type { get; set; }

            public string Message { get; set; }

            public ZendeskError(ZendeskErrorType type, string message)
            {
                Type = type;
                Message = message;
            }
        }

        #endregion

        #region ZendeskErrorType

        public enum ZendeskErrorType
        {
            OK,
            UnknowException,
            CreateClientFailed,
            UserNotFound,
            CreateTicketFailed
        }

        #endregion

        /// <summary>
        /// Endpoint, account and API token used to build the client in SendFeedback.
        /// </summary>
        private const string HOST = "https://support.example/api/v2";
        private const string USERNAME = "feedback@support.example";
        private const string TOKEN = "YOUR_ZENDESK_API_TOKEN";

        /// <summary>
        /// Every exception inside the try, including network and file read errors, is caught and
        /// reported as UnknowException with its message. A result of OK means the ticket response
        /// came back with a ticket object.
        /// </summary>
        public static ZendeskError SendFeedback(string email, string username, string description, string attachmentPath)
        {
            LogHelper.UILogger.Debug("Start to SendFeedback");

            ZendeskError ret = new ZendeskError(ZendeskErrorType.OK, "OK");
            try
            {
                // initalize a client
                var client = new ZendeskApi(HOST, USERNAME, string.Empty, TOKEN, "en-us");
                if (client == null)
                {
                    ret.Type = ZendeskErrorType.CreateClientFailed;
                    ret.Message = ret.Type.ToString();
                    return ret;
                }

                // search the user with email
                LogHelper.UILogger.DebugFormat("Users.SearchByEmail: {0}", email);
                var userResponse = client.Users.SearchByEmail(email);
                LogHelper.UILogger.DebugFormat("Get users count: {0}", userResponse.Users.Count);

                // choose the first user
                ZendeskApi_v2.Models.Users.User user = 
                    userResponse.Count > 0 ?
                    userResponse.Users[0] : CreateUser(client, email, username);

                // user is null (search failed)
                if (user == null)
                {
                    ret.Type = ZendeskErrorType.UserNotFound;
                    ret.Message = ZendeskErrorType.UserNotFound.ToString();
                    return ret;
                }

                // update user
                UpdateUser(client, user, username);

                // upload the attachment if it exists
                ZendeskApi_v2.Models.Shared.Upload attachments = null;
                // An empty path, or a file that does not exist, skips the upload without an error;
                // otherwise the whole file is read into memory for the upload.
                if (!string.IsNullOrEmpty(attachmentPath))
                {
                    FileInfo attachmentFile = new FileInfo(attachmentPath);
                    if (attachmentFile.Exists)
                    {
                        attachments = client.Attachments.UploadAttachment(
                            new ZendeskApi_v2.Models.Shared.ZenFile 
                            {
                                ContentType = Utility.GetContentType(attachmentFile.Extension),
                                FileName = attachmentFile.Name,
                                FileData = File.ReadAllBytes(attachmentFile.FullName)
                            });
                        // A failed upload is only logged, and the ticket is still sent with no
                        // upload token.
                        if (attachments == null)
                        {
                            LogHelper.UILogger.Debug("Attachments.UploadAttachment failed");
                        }
                        else
                        {
                            LogHelper.UILogger.DebugFormat("Attachments.UploadAttachment, Token is {0}; Attachments count is {1}",
                                string.IsNullOrEmpty(attachments.Token) ? "NULL" : "Exist",
                                attachments.Attachments.Count);
                        }
                    }
                }

                // The description serves as both subject and body.
                var responseNewTicket = client.Tickets.CreateTicket(new Ticket
                {
                    Subject = description,
                    Comment = new Comment
                    {
                        Body = description,
                        Uploads = new List<string> { attachments != null ? attachments.Token : null },
                    },
                    Priority = "normal",
                    SubmitterId = user.Id,
                    RequesterId = user.Id,
                    Type = "problem",
                    Status = "new",
                });

                // A null response, or a response without a ticket, is the only failure checked
                // here.
                if (responseNewTicket == null || responseNewTicket.Ticket == null)
                {
                    ret.Type = ZendeskErrorType.CreateTicketFailed;
                    ret.Message = ret.Type.ToString();
                    return ret;
                }

                LogHelper.UILogger.DebugFormat("CreateTicket ID: {0}", responseNewTicket.Ticket.Id);
            }
            catch (Exception e)
            {
                ret.Type = ZendeskErrorType.UnknowException;
                ret.Message = e.Message;
            }

            return ret;
        }

        /// <summary>
        /// Registers a verified end-user. The returned User may be null when the response carries
        /// none, and SendFeedback then reports UserNotFound.
        /// </summary>
        public static User CreateUser(ZendeskApi api, string email, string username)
        {
            LogHelper.UILogger.Debug("Start to create user");
            User user = new User();
            user.Name = username;
            user.Email = email;
            user.Role = "end-user";
            user.Verified = true;
            User ret = api.Users.CreateUser(user).User;
            LogHelper.UILogger.DebugFormat("new user ID: {0}", ret == null ? "NULL" : ret.Id.ToString());
            return ret;
        }

        /// <summary>
        /// Returns true when no change is needed or the update succeeds. The name comparison
        /// ignores case, so "test user" and "Test User" count as equal and no request is sent. The
        /// name is set on the caller's User before the request and restored on failure, so the
        /// object keeps the name the server holds.
        /// </summary>
        public static bool UpdateUser(ZendeskApi api, User user, string inputUserName)
        {
            if (user == null)
            {
                return false;
            }

            LogHelper.UILogger.Debug("Start to update user name");

            // if user name is same, return directly (no need to update)
            if (string.Compare(inputUserName, user.Name, true) == 0)
            {
                LogHelper.UILogger.Debug("Input user name is equal to exist one, no requirement to update, return");
                return true;
            }

            string bkName = user.Name;
            user.Name = inputUserName;
            var userResponse = api.Users.UpdateUser(user);
            if (userResponse != null && userResponse.User != null)
            {
                LogHelper.UILogger.Debug("Succeed in updating user properties");
            }
            else
            {
                user.Name = bkName;
                LogHelper.UILogger.Debug("Failed to updating user properties, retore user name");
                return false;
            }

            return true;
        }
    }
}
