global using ChartData = Device;
