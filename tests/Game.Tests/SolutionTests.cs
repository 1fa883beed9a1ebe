/*
 * Runs the Solution assembly's static Main in-process with console input and output redirected. It
 * checks that every inner grid cell greater than its four neighbours becomes X, and that grids
 * smaller than three are echoed unchanged.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class SolutionTests
{
    static string Run(string input)
    {
        // Main is found whether it is public or not.
        MethodInfo main = Assembly.Load("Solution").GetType("Solution").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        TextReader oldIn = Console.In;
        TextWriter oldOut = Console.Out;
        StringWriter output = new StringWriter();
        try
        {
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            main.Invoke(null, new object[] { new string[0] });
        }
        catch (TargetInvocationException e)
        {
            // Reflection wraps Main's exception; rethrowing the inner one lets Assert.Throws see
            // its real type.
            throw e.InnerException;
        }
        finally
        {
            // The console is restored even when Main throws.
            Console.SetIn(oldIn);
            Console.SetOut(oldOut);
        }
        // Line endings are normalised so the expected strings use only \n.
        return output.ToString().Replace("\r\n", "\n");
    }

    [Fact]
    public void EachInnerCellGreaterThanItsFourNeighboursGetsAnX()
    {
        // Cell (2,2) is 9 against 1, 3, 8 and 2, so it becomes X; the 8 beside it has the 9 above,
        // so it stays.
        Assert.Equal("1112\n1X12\n18X2\n1234\n", Run("4\n1112\n1912\n1892\n1234\n"));
        Assert.Equal("111\n1X1\n111\n", Run("3\n111\n191\n111\n"));
    }

    [Fact]
    public void GridsSmallerThanThreeAreCopiedAsTheyAre()
    {
        Assert.Equal("99\n19\n", Run("2\n99\n19\n"));
        Assert.Equal("5\n", Run("1\n5\n"));
    }

    [Fact]
    public void AShortRowOrANonDigitThrows()
    {
        // A short row throws ArgumentOutOfRangeException, while a non-digit cell or a non-numeric
        // size throws FormatException.
        Assert.Throws<ArgumentOutOfRangeException>(() => Run("3\n111\n19\n111\n"));
        Assert.Throws<FormatException>(() => Run("3\n111\n1x1\n111\n"));
        Assert.Throws<FormatException>(() => Run("three\n"));
    }
}
