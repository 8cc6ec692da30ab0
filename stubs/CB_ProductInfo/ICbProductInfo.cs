// Stand-in for the maker's shared CB_ProductInfo.dll: the product information interface that
// installers query.
using System.Collections.Generic;

namespace CB_ProductInfo
{
    public interface ICbProductInfo
    {
        IDictionary<string, string[]> ProductInfos(IDictionary<string, string[]> parameters);
    }
}
