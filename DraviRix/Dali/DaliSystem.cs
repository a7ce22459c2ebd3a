using System.Drawing;

namespace DraviRix.Dali
{
    /// <summary>
    /// A device shown on the commissioning canvas: an adaptor, a ballast or a group, on the bus of
    /// its adaptor. Remove lets it release what it holds before it leaves the canvas.
    /// </summary>
    public interface IDaliDevice
    {
        IDali Dali { get; }
        Point Position { get; set; }
        string Name { get; }
        int Width { get; }
        int Height { get; }
        void Remove();
    }

    public interface IDaliBallast : IDaliDevice
    {
        DaliAddress Address { get; set; }
    }

    public interface IDaliGroup : IDaliDevice
    {
        DaliAddress GroupAddress { get; }
        Ballast[] Ballasts { get; }
        void AddBallast(IDaliBallast ballast);
    }

    public interface IDaliAdaptor : IDaliDevice
    {
    }

    /// <summary>
    /// The canvas the devices are placed on; the device tiles add and remove devices through it.
    /// </summary>
    public interface IDaliSystem
    {
        IDaliBallast AddBallast(IDali dali, DaliAddress address);
        IDaliGroup AddGroup(IDali dali, IDaliBallast ballast, DaliAddress groupAddress);
        void RemoveDevice(IDaliDevice device);
    }

    /// <summary>
    /// The devices of a saved canvas layout, each with its place, its name and the resource string
    /// of its adaptor. The parameterless constructors serve the XML serializer.
    /// </summary>
    public class LayoutDevice
    {
        public Point position;
        public string Name;
        public string DaliResource;

        public LayoutDevice() { }
        public LayoutDevice(Point position, string name, string daliResource)
        {
            this.position = position;
            Name = name;
            DaliResource = daliResource;
        }
    }

    public class Adaptor : LayoutDevice
    {
        public Adaptor() { }
        public Adaptor(Point position, string name, string daliResource) : base(position, name, daliResource) { }
    }

    public class Ballast : LayoutDevice
    {
        public DaliAddress Address;

        public Ballast() { }
        public Ballast(Point position, string name, DaliAddress address, string daliResource) : base(position, name, daliResource)
        {
            Address = address;
        }
    }

    public class Group : LayoutDevice
    {
        public DaliAddress GroupAddress;
        public Ballast[] ballasts;

        public Group() { }
        public Group(Point position, string name, DaliAddress groupAddress, string daliResource, Ballast[] ballasts) : base(position, name, daliResource)
        {
            GroupAddress = groupAddress;
            this.ballasts = ballasts;
        }
    }

    public class Sys
    {
        public Adaptor[] Adaptors;
        public Ballast[] Ballasts;
        public Group[] Groups;

        public Sys() { }
        public Sys(Adaptor[] adaptors, Ballast[] ballasts, Group[] groups)
        {
            Adaptors = adaptors;
            Ballasts = ballasts;
            Groups = groups;
        }
    }
}
