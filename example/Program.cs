// Example host: plays the part of the POS program that loads POSAPI through COM. It creates
// TransactionsManager, prints its events, calls Init, then calls one ITransactionsManager member
// per input line, "Method;arg;arg;...", and prints the fields of what it returns.
using System;
using System.Globalization;
using System.Reflection;
using POSAPI;

class Program
{
    static void Main()
    {
        TransactionsManager manager = new TransactionsManager();
        manager.BillRequestEvent += tableNo => Console.WriteLine("BillRequestEvent: TableNo=" + tableNo);
        manager.PaymentInProgressEvent += tableNo => Console.WriteLine("PaymentInProgressEvent: TableNo=" + tableNo);
        manager.PaymentUpdateEvent += payment => Print("PaymentUpdateEvent", payment);
        manager.Init();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) { continue; }
            string[] parts = line.Split(';');
            try
            {
                MethodInfo method = typeof(ITransactionsManager).GetMethod(parts[0]);
                ParameterInfo[] parameters = method.GetParameters();
                object[] arguments = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    arguments[i] = Convert.ChangeType(parts[i + 1], parameters[i].ParameterType, CultureInfo.InvariantCulture);
                }
                Print(parts[0], method.Invoke(manager, arguments));
            }
            catch (Exception exception)
            {
                Console.WriteLine(parts[0] + " failed: " + (exception.InnerException ?? exception).Message);
            }
        }
    }

    static void Print(string name, object result)
    {
        Console.Write(name + ":");
        if (result == null) { Console.Write(" done"); }
        else
        {
            foreach (FieldInfo field in result.GetType().GetFields())
            {
                Console.Write(" " + field.Name + "=" + Convert.ToString(field.GetValue(result), CultureInfo.InvariantCulture));
            }
        }
        Console.WriteLine();
    }
}
