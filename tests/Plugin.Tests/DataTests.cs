/*
 * Tests two serialization helpers. Clone on a TaskParametersBase subclass must return a separate
 * object of the same subclass, with both base and subclass fields copied. In XmlSerializer,
 * NodeSerializer<Shape> fields must record the concrete type's assembly-qualified name and
 * round-trip a subclass. They must write nothing for a null field, and reject a named type that is
 * not a Shape without ever constructing it. Marker counts its constructions so that last point can
 * be checked.
 */
using System.IO;
using System.Xml.Serialization;
using PluginInterface;
using PluginInterface.Batch;
using Xunit;

namespace Plugin.Tests
{
    public class DataTests
    {
        public class CopyTaskParameters : TaskParametersBase
        {
            public string Folder;
        }

        public class Shape
        {
            public string Name;
        }

        public class Circle : Shape
        {
            public int Radius;
        }

        public class Marker
        {
            /// <summary>
            /// Static, so it counts constructions across the whole process. The test reads it
            /// before and after the deserialization.
            /// </summary>
            public static int Made;

            public Marker()
            {
                Made++;
            }
        }

        public class Drawing
        {
            public NodeSerializer<Shape> Main;
            public NodeSerializer<Shape> Spare;
        }

        [Fact]
        public void CloneGivesASeparateCopyOfTheSubclass()
        {
            CopyTaskParameters original = new CopyTaskParameters();
            original.StopOnFailure = true;
            original.Folder = "in";

            CopyTaskParameters copy = Assert.IsType<CopyTaskParameters>(original.Clone());

            Assert.NotSame(original, copy);
            Assert.True(copy.StopOnFailure);
            Assert.Equal("in", copy.Folder);
        }

        [Fact]
        public void NodeSerializerKeepsTheConcreteTypeAndWritesNoElementForNull()
        {
            Drawing drawing = new Drawing();
            drawing.Main = new Circle { Name = "wheel", Radius = 3 };
            XmlSerializer serializer = new XmlSerializer(typeof(Drawing));
            StringWriter xml = new StringWriter();

            serializer.Serialize(xml, drawing);
            Drawing read = (Drawing)serializer.Deserialize(new StringReader(xml.ToString()));

            // The concrete type is written as its assembly-qualified name, which is how Circle,
            // not Shape, is rebuilt on reading.
            Assert.Contains(typeof(Circle).AssemblyQualifiedName, xml.ToString());
            Assert.DoesNotContain("Spare", xml.ToString());
            // The cast to Shape goes through NodeSerializer's conversion to Shape to get at the
            // wrapped object.
            Circle circle = Assert.IsType<Circle>((Shape)read.Main);
            Assert.Equal("wheel", circle.Name);
            Assert.Equal(3, circle.Radius);
            Assert.Null((Shape)read.Spare);

            int made = Marker.Made;
            // Marker is not a Shape, so this XML names a type the field cannot hold.
            string other = "<Drawing><Main type=\"" + typeof(Marker).AssemblyQualifiedName + "\"><Marker /></Main></Drawing>";
            Assert.Throws<System.InvalidOperationException>(() => serializer.Deserialize(new StringReader(other)));
            // An unchanged count shows the rejected type was never constructed, not just discarded
            // afterwards.
            Assert.Equal(made, Marker.Made);
        }
    }
}
