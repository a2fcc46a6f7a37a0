// Stand-in for AWSSDK (AWS SDK for .NET 1.x, Amazon SimpleDB client): the members the suite calls; no SimpleDB service client is here, so every request fails.
using System;
using System.Collections.Generic;

namespace Amazon.SimpleDB
{
    public interface AmazonSimpleDB
    {
        Model.ListDomainsResponse ListDomains(Model.ListDomainsRequest request);
        Model.SelectResponse Select(Model.SelectRequest request);
    }

    public class AmazonSimpleDBConfig
    {
        public string ServiceURL { get; set; }
        public string SignatureVersion { get; set; }
        public string SignatureMethod { get; set; }
    }

    public class AmazonSimpleDBClient : AmazonSimpleDB
    {
        private readonly string _accessKey;
        private readonly string _secretAccessKey;
        private readonly AmazonSimpleDBConfig _config;

        public AmazonSimpleDBClient(string awsAccessKeyId, string awsSecretAccessKey, AmazonSimpleDBConfig config)
        {
            _accessKey = awsAccessKeyId;
            _secretAccessKey = awsSecretAccessKey;
            _config = config;
        }

        private static Exception NotHere()
        {
            return new NotSupportedException("The Amazon SimpleDB client is not part of this build.");
        }

        public Model.ListDomainsResponse ListDomains(Model.ListDomainsRequest request)
        {
            // Throws for every request, unlike the SDK client, which sends the request to SimpleDB
            // and returns its result.
            throw NotHere();
        }

        public Model.SelectResponse Select(Model.SelectRequest request)
        {
            throw NotHere();
        }
    }
}

namespace Amazon.SimpleDB.Model
{
    public class ListDomainsRequest
    {
    }

    public class ListDomainsResponse
    {
        public ListDomainsResult ListDomainsResult { get; set; }
    }

    public class ListDomainsResult
    {
        private readonly List<string> _domainName = new List<string>();

        public List<string> DomainName { get { return _domainName; } }
    }

    public class SelectRequest
    {
        public string SelectExpression { get; set; }
        public bool ConsistentRead { get; set; }
    }

    public class SelectResponse
    {
        public SelectResult SelectResult { get; set; }
    }

    public class SelectResult
    {
        private readonly List<Item> _item = new List<Item>();

        public List<Item> Item { get { return _item; } }
    }

    public class Item
    {
        private readonly List<Attribute> _attribute = new List<Attribute>();

        public List<Attribute> Attribute { get { return _attribute; } }
    }

    public class Attribute
    {
        public string Name { get; set; }
    }
}
