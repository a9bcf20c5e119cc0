// Stand-in for the billing plug-in's product description.
public class IAPProduct {
    public string productId;
}
