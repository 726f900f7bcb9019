/*
 * HTTP methods GET and POST; Post aliases POST, and GET is the default.
 */
using System.ComponentModel;


namespace Calnetro.Core.Network
{
    [DefaultValue(GET)]
    public enum Method
    {
        GET,
        POST,
        Post = POST
    }
}
