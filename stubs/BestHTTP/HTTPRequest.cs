// Stand-in for the BestHTTP client over System.Net.Http. Every request goes to the setting PORTAL_URL,
// keeping its path and query, and completes, callback included, inside Send().
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    /// <summary>
    /// BestHTTP also has Head, Put, Delete and more, but this stub has only these two.
    /// </summary>
    public enum HTTPMethods { Get, Post }

    public enum HTTPRequestStates { Initial, Finished, Error }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Uri uri;
        private readonly HTTPMethods method;
        private readonly OnRequestFinishedDelegate callback;
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public HTTPRequestStates State { get; private set; }

        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.method = method;
            this.callback = callback;
        }

        public void AddField(string name, string value)
        {
            fields[name] = value;
        }

        public HTTPRequest Send()
        {
            HTTPResponse response = null;
            try
            {
                string target = Environment.GetEnvironmentVariable("PORTAL_URL") + uri.PathAndQuery;
                HttpResponseMessage reply = method == HTTPMethods.Post
                    ? client.PostAsync(target, new FormUrlEncodedContent(fields)).Result
                    : client.GetAsync(target).Result;
                response = new HTTPResponse { Data = reply.Content.ReadAsByteArrayAsync().Result };
                State = HTTPRequestStates.Finished;
            }
            catch (Exception)
            {
                State = HTTPRequestStates.Error;
            }
            callback(this, response);
            return this;
        }
    }

    public class HTTPResponse
    {
        public byte[] Data;

        public string DataAsText { get { return Encoding.UTF8.GetString(Data); } }

        /// <summary>
        /// The bytes are stored as received, with no decoding, unlike BestHTTP, which loads them
        /// into the texture as an image.
        /// </summary>
        public Texture2D DataAsTexture2D { get { return new Texture2D { data = Data }; } }
    }
}
