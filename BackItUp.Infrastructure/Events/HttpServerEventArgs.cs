/*
 * Event arguments holding a query string and the online storage target it belongs to, both set
 * once through the constructor.
 */
using System;
using BIUCore.Models;

namespace BackItUp.Infrastructure.Events
{
    public class HttpServerEventArgs : EventArgs
    {
        public string Query { get; private set;}

        public OnlineTarget StorageType { get; private set; }

        public HttpServerEventArgs(string query, OnlineTarget onlineTarget)
        {
            Query = query;
            StorageType = onlineTarget;
        }
    }
}
