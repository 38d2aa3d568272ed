// Kinds of barrier car; None matches any.
public enum BarrierCarType
{
    None,
    Car,
    Truck,
}
